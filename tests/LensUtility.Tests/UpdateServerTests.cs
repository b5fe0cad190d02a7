/*
 * Runs the utility and lens update checks against a FileServer. The server is reached through
 * WebRequest.DefaultWebProxy, so the models' real addresses are answered from a local folder by
 * path alone. xUnit builds a new instance for each test, so each test gets its own empty folder
 * and server, and Dispose removes both. A file missing from the server still counts as a
 * successful check with no version. Only an unreachable server makes the callback report false.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using LensServer;
using LensUtility.Models;
using Xunit;

namespace LensUtility.Tests
{
    /// <summary>
    /// The two update checks against the stand-in for the vendor's server, which the program
    /// reaches as its HTTP proxy. One class, so that the tests that set the process-wide proxy
    /// never run at the same time.
    /// </summary>
    public class UpdateServerTests : IDisposable
    {
        /// <summary>
        /// A new GUID for each instance keeps one test's files apart from another's.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "lensserver-" + Guid.NewGuid().ToString("N"));
        private readonly FileServer server;

        public UpdateServerTests()
        {
            Directory.CreateDirectory(folder);
            // Port 0 lets the system choose a free port, and server.Port reads the port it chose.
            server = new FileServer(folder, 0);
            // This proxy setting is process-wide, so every WebRequest the models make goes to this
            // server.
            WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", server.Port);
        }

        public void Dispose()
        {
            server.Dispose();
            Directory.Delete(folder, true);
        }

        // The file that the server holds at the address the program asks for.
        private void Publish(string address, string text)
        {
            // The host is dropped and only the path is kept, the same way the server maps a
            // request to a file.
            var file = Path.Combine(folder, new Uri(address).AbsolutePath.TrimStart('/'));
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, text);
        }

        private static void PointAtClosedPort()
        {
            // The listener binds a free port and then stops, so nothing listens there and requests
            // through that proxy fail to connect.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", port);
        }

        [Fact]
        public void UtilityVersionIsReadFromTheServer()
        {
            Publish(ServerModel.UtilityInfo, "<LensUtilityInfo><Version>05.10</Version></LensUtilityInfo>");
            var model = new UtilityInfoFileModel();
            bool? result = null;

            // The test reads result right after Update, so Update calls the callback before it
            // returns.
            model.Update(r => result = r);

            Assert.True(result);
            Assert.Equal("05.10", model.Version);
        }

        [Fact]
        public void UtilityCheckWithoutFileOrServer()
        {
            var model = new UtilityInfoFileModel();
            bool? result = null;

            // No file was published, so the server answers 404. The check still reports true, but
            // Version is NoVersion.
            model.Update(r => result = r);
            Assert.True(result);
            Assert.Equal(StringDefines.NoVersion, model.Version);

            PointAtClosedPort();
            model.Update(r => result = r);
            // The check reports false only when the proxy cannot be reached.
            Assert.False(result);
        }

        [Fact]
        public void LensFirmwareIsLookedUpByModelAndMount()
        {
            // The file name is the model plus a letter for the mount, so "A057" on NikonZ becomes
            // "A057Z.xml".
            Publish(ServerModel.LensBase + "A057Z.xml",
                "<Product><Version>02.01</Version><DescriptionKey>00112233</DescriptionKey><FirmwareFileName>A057Z_0201.bin</FirmwareFileName></Product>");
            var model = new ProductInfoFileModel();
            bool? result = null;

            model.Update("A057", MountType.NikonZ, r => result = r);

            Assert.True(result);
            Assert.Equal("02.01", model.Version);
            // DisplayVersion is the part of "02.01" before the dot.
            Assert.Equal("02", model.DisplayVersion);
            Assert.Equal("00112233", model.DescriptionKey);
            // The firmware address is LensBase plus the FirmwareFileName read from the XML.
            Assert.Equal(ServerModel.LensBase + "A057Z_0201.bin", model.FirmwareFilePath);
        }

        [Fact]
        public void LensMissingFromServerOrServerUnreachable()
        {
            Publish(ServerModel.LensBase + "A057Z.xml", "<Product><Version>00.30</Version></Product>");
            var model = new ProductInfoFileModel();
            bool? result = null;

            // The same model on another mount is not on the server.
            model.Update("A057", MountType.SonyE, r => result = r);
            Assert.True(result);
            Assert.Equal(StringDefines.NoVersion, model.Version);
            // With no version, DisplayVersion shows "--".
            Assert.Equal("--", model.DisplayVersion);

            model.Update("A057", MountType.NikonZ, r => result = r);
            Assert.Equal("00.30", model.DisplayVersion);

            PointAtClosedPort();
            model.Update("A057", MountType.NikonZ, r => result = r);
            Assert.False(result);
            // A failed check resets Version to NoVersion even after an earlier success.
            Assert.Equal(StringDefines.NoVersion, model.Version);
        }
    }
}
