/*
 * Keeps user settings in a setting.ini file under the local application data folder, through the
 * Win32 private-profile calls. Keys go to section SETTING unless another section is given. The
 * static Current instance creates the folder and fixes the file path when the class is first used,
 * and every public getter and setter goes through it.
 */
using System;
using System.IO;
using System.Text;
using System.Runtime.InteropServices;
namespace LensUtility.Utilities
{
    class LensUtilitySetting
    {
        protected LensUtilitySetting()
        {
            string path = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + @"\TAMRON\LensUtility\";
            if( !Directory.Exists( path ) )
            {
                Directory.CreateDirectory( path );
            }
            Path = new FileInfo( path + "setting.ini").FullName;
        }

        [DllImport("kernel32", CharSet = CharSet.Unicode)]
        private static extern long WritePrivateProfileString(string Section, string Key, string Value, string FilePath);

        [DllImport("kernel32", CharSet = CharSet.Unicode)]
        private static extern int GetPrivateProfileString(string Section, string Key, string Default, StringBuilder RetVal, int Size, string FilePath);

        private string Path;
        private string DefaultSection = "SETTING";

        /// <summary>
        /// Values longer than 254 characters come back cut off, and a missing key or file yields
        /// Default.
        /// </summary>
        private String Read(string Key, string Section = null, string Default="")
        {
            var RetVal = new StringBuilder(255);
            GetPrivateProfileString(Section ?? DefaultSection, Key, Default, RetVal, 255, Path);
            return RetVal.ToString();
        }

        private void Write(string Key, string Value, string Section = null)
        {
            WritePrivateProfileString(Section ?? DefaultSection, Key, Value, Path);
        }

        /// <summary>
        /// Only a case-insensitive "true" maps to true: "True" gives true, while "1" or "yes" give
        /// false.
        /// </summary>
        private static bool ToBool(string boolVal)
        {
            if (boolVal.ToLower() == "true")
            {
                return true;
            }
            return false;
        }

        protected static LensUtilitySetting Current = new LensUtilitySetting();

        /// <summary>
        /// A missing key defaults to showing the start page; VisibleAFCustomize below defaults to
        /// hidden.
        /// </summary>
        public static bool GetShowStartPage()
        {
            return ToBool(Current.Read("ShowStartPage", null, "true"));
        }

        public static void SetShowStartPage(bool val)
        {
            Current.Write("ShowStartPage", val ? "true": "false");
        }

        public static bool GetVisibleAFCustomize()
        {
            return ToBool(Current.Read("VisibleAFCustomize", null, "false"));
        }
    }
}
