/*
 * Fetches an XML document from the server's utility-info address and keeps the text of its Version
 * element as the Version property. Update resets Version to the no-version marker, runs the
 * download synchronously, then passes the success flag to the optional callback on the calling
 * thread. A missing document (HTTP 404) counts as success and leaves the marker in place. Any
 * other failure reports false.
 */
using System;
using System.IO;
using System.Net;
using System.Xml;

namespace LensUtility.Models
{
    class UtilityInfoFileModel
    {
        /// <summary>
        /// Milliseconds allowed for the server to respond; the larger modelInfoTimeout limits each
        /// read of the stream while parsing.
        /// </summary>
        private const int responseTimeout = 5000;
        private const int modelInfoTimeout = 60000;
        public string Version { get; set; }

        public UtilityInfoFileModel()
        {
            clear();
        }

        private void clear()
        {
            this.Version = StringDefines.NoVersion;
        }

        public void Update(Action<bool> complete)
        {
            // Resetting first means a failed or empty download never leaves a stale version
            // behind.
            clear();
            bool result = this.download(ServerModel.UtilityInfo);
            if (complete != null)
            {
                complete(result);
            }
        }

        private bool download(string url)
        {
            HttpWebResponse result = null;
            try
            {
                HttpWebRequest req = WebRequest.Create(url) as HttpWebRequest;
                req.Timeout = responseTimeout;
                req.ReadWriteTimeout = modelInfoTimeout;
                result = req.GetResponse() as HttpWebResponse;

                using (Stream stream = result.GetResponseStream())
                {
                    // True between a Version start tag and its end tag, so only text inside it is
                    // kept; if several Version elements appear, the last text wins.
                    bool versionFlag = false;
                    XmlReader rd = XmlReader.Create(stream);
                    while (rd.Read())
                    {
                        switch (rd.NodeType)
                        {
                            case XmlNodeType.Element:
                                if (rd.Name == "Version")
                                {
                                    versionFlag = true;
                                }
                                break;

                            case XmlNodeType.Text:
                                if (versionFlag)
                                {
                                    this.Version = rd.Value;
                                }
                                break;

                            case XmlNodeType.EndElement:
                                if (rd.Name == "Version")
                                {
                                    versionFlag = false;
                                }
                                break;
                        }
                    }

                }

                return true;

            }
            catch (System.Net.WebException ex)
            {
                // Keeping the error response here lets the finally block close it as well.
                result = ex.Response as HttpWebResponse;
                // A 404 means no info file is published; it is reported as success with Version
                // still at the no-version marker.
                if ((ex.Response != null) && (((HttpWebResponse)ex.Response).StatusCode == HttpStatusCode.NotFound))
                {
                    return true;
                }
                return false;
            }
            catch (System.TimeoutException)
            {
                return false;
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
                if (result != null)
                {
                    result.Close();
                }
            }
        }
    }
}
