/*
 * Downloads a per-lens XML record from the lens server and keeps its version, description key and
 * firmware file name. Update first resets every field to placeholders, then builds the URL from
 * the model name and mount name. It reads the response with a forward-only XML reader and reports
 * the outcome through the callback on the calling thread. While parsing, it notes which of three
 * element names is open and copies the text inside it, ignoring all other elements.
 * FirmwareFilePath later joins the server base with the file name that was read.
 */
using System;
using System.Linq;
using System.Net;
using System.Windows;
using System.Xml;

namespace LensUtility.Models
{
    class ProductInfoFileModel
    {
        /// <summary>
        /// In milliseconds: this one caps the wait for a response, and modelInfoTimeout caps each
        /// read or write on the body stream.
        /// </summary>
        const int responseTimeout = 5000;
        const int modelInfoTimeout = 60000;

        public string Version { get; set; }
        public string DescriptionKey { get; set; }
        string displayVersion;
        public string DisplayVersion
        {
            get
            {
                return displayVersion;
            }
            // Keeps only the part before the first dot unless that part is "0" or "00". For
            // example, "2.01" becomes "2" while "0.5" stays "0.5". A value without a dot is stored
            // unchanged, and Version still holds the full string.
            set
            {
                displayVersion = value;
                if (displayVersion.Contains('.'))
                {
                    var values = displayVersion.Split('.');
                    if (values[0] != "0" && values[0] != "00")
                    {
                        displayVersion = values[0];
                    }
                }
            }
        }
        string FirmwareFileName { get; set; }

        public string FirmwareFilePath
        {
            get
            {
                // After clear, or when the XML has no FirmwareFileName, this is just the server
                // base.
                return ServerModel.LensBase + this.FirmwareFileName;
            }
        }

        public ProductInfoFileModel()
        {
            clear();
        }

        /// <summary>
        /// DisplayVersion is assigned through its setter, so the placeholder passes the same dot
        /// trimming as a downloaded version.
        /// </summary>
        void clear()
        {
            Version = StringDefines.NoVersion;
            DisplayVersion = StringDefines.NoVersion;
            DescriptionKey = "";
            FirmwareFileName = "";
        }

        /// <summary>
        /// Any mount type not listed gives an empty string, so Update then requests modelName +
        /// ".xml" with no mount suffix.
        /// </summary>
        public static string MountTypeToName(MountType mountType)
        {
            var name = "";
            switch (mountType)
            {
                case MountType.SonyE: name = StringDefines.MountType_SE; break;
                case MountType.CanonRF: name = StringDefines.MountType_RF; break;
                case MountType.NikonZ: name = StringDefines.MountType_Z; break;
                case MountType.FujiX: name = StringDefines.MountType_X; break;
            }
            return name;
        }

        public static string MountTypeToCameraMakerPrefix(MountType mountType)
        {
            var name = "";
            switch (mountType)
            {
                case MountType.SonyE: name = StringDefines.CameraMakerPrefix_SO; break;
                case MountType.CanonRF: name = StringDefines.CameraMakerPrefix_CA; break;
                case MountType.NikonZ: name = StringDefines.CameraMakerPrefix_NI; break;
                case MountType.FujiX: name = StringDefines.CameraMakerPrefix_FU; break;
            }
            return name;
        }

        /// <summary>
        /// Runs synchronously and can block for several seconds. Because fields are cleared first,
        /// a failed call leaves placeholders, or any values parsed before the failure. complete is
        /// optional.
        /// </summary>
        public void Update(string modelName, MountType mountType, Action<bool> complete)
        {
            clear();

            var mountTypeName = MountTypeToName(mountType);
            var url = ServerModel.LensBase + modelName + mountTypeName + ".xml";
            var result = download(url);
            if (complete != null)
            {
                complete(result);
            }
        }

        /// <summary>
        /// ダウンロード
        /// </summary>
        /// <param name="url">URL</param>
        /// <returns>ダウンロード済みかどうか</returns>
        bool download(string url)
        {
            HttpWebResponse res = null;
            try
            {
                var req = (HttpWebRequest)HttpWebRequest.Create(url);
                req.Timeout = responseTimeout;
                req.ReadWriteTimeout = modelInfoTimeout;
                res = req.GetResponse() as HttpWebResponse;

                using (var stream = res.GetResponseStream())
                {
                    // Each flag is true only between its element's start and end tags, telling the
                    // Text case which field the text belongs to.
                    var bVersion = false;
                    var bDescriptionKey = false;
                    var bFirmwareFileName = false;

                    var xmlRead = XmlReader.Create(stream);
                    while (xmlRead.Read())
                    {
                        switch (xmlRead.NodeType)
                        {
                            case XmlNodeType.Element:
                                {
                                    if (xmlRead.Name == "Version")
                                    {
                                        bVersion = true;
                                    }
                                    else if (xmlRead.Name == "DescriptionKey")
                                    {
                                        bDescriptionKey = true;
                                    }
                                    else if (xmlRead.Name == "FirmwareFileName")
                                    {
                                        bFirmwareFileName = true;
                                    }
                                }
                                break;
                            // The flags are checked in order Version, DescriptionKey,
                            // FirmwareFileName. For example, <Version>1.02</Version> sets Version
                            // to "1.02" and DisplayVersion to "1". If an element repeats, the last
                            // text wins.
                            case XmlNodeType.Text:
                                {
                                    if (bVersion)
                                    {
                                        Version = xmlRead.Value;
                                        DisplayVersion = xmlRead.Value;
                                    }
                                    else if (bDescriptionKey)
                                    {
                                        DescriptionKey = xmlRead.Value;
                                    }
                                    else if (bFirmwareFileName)
                                    {
                                        FirmwareFileName = xmlRead.Value;
                                    }
                                }
                                break;
                            case XmlNodeType.EndElement:
                                {
                                    if (xmlRead.Name == "Version")
                                    {
                                        bVersion = false;
                                    }
                                    else if (xmlRead.Name == "DescriptionKey")
                                    {
                                        bDescriptionKey = false;
                                    }
                                    else if (xmlRead.Name == "FirmwareFileName")
                                    {
                                        bFirmwareFileName = false;
                                    }
                                }
                                break;
                        }
                    }
                    // Reached once the whole stream is read, even if none of the three elements
                    // appeared.
                    return true;
                }
            }
            catch (WebException we)
            {
                // Holds the error response so the finally block closes it.
                res = we.Response as HttpWebResponse;
                // http 404 は台帳にのっていないレンズを参照しているとおもわれる
                if (we.Response != null && ((HttpWebResponse)we.Response).StatusCode == HttpStatusCode.NotFound)
                {
                    // Reported as success, so the caller gets true with the placeholder values set
                    // by clear.
                    return true;
                }
                return false;
            }
            catch (TimeoutException)
            {
                return false;
            }
            catch (Exception)
            {
                // Any other failure, including malformed XML, gives false.
                return false;
            }
            finally
            {
                // When GetResponse throws, res is the error response from the exception, or null.
                if (res != null)
                {
                    res.Close();
                }
            }
        }
    }
}
