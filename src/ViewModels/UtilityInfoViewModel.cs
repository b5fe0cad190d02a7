using LensUtility.Properties;
using System;
using System.Diagnostics;

namespace LensUtility.ViewModels
{
    class UtilityInfoViewModel
    {

        public UtilityInfoViewModel()
        {
        }
        public string VersionStr
        {
            get
            {
                return Resources.VersionInfo_Version + " " + Version;
            }
        }

        public string Version
        {
            get
            {
                FileVersionInfo vInfo = FileVersionInfo.GetVersionInfo(typeof(App).Assembly.Location);

                var rv = vInfo.FileVersion.Split('.');
                if (rv.Length < 2)
                {
                    return vInfo.FileVersion;
                }
                else
                {
                    return rv[0] + "." + rv[1];
                }
            }
        }

        public string Copyright
        {
            get
            {
                FileVersionInfo vInfo = FileVersionInfo.GetVersionInfo(typeof(App).Assembly.Location);
                // Returns the assembly's LegalCopyright string as stored.
                return vInfo.LegalCopyright;
            }
        }
    }
}
