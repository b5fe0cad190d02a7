// A stand-in for the vendor's update server (cdn.lensvendor.example), which can't be had here.
// It serves the files under a folder by the request's path, the host ignored, and answers 404
// for a path with no file. It computes nothing of its own. It also works as the HTTP proxy the
// program is pointed at: a request line that holds an absolute address is served the same way.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace LensServer
{
    public class FileServer : IDisposable
    {
        private readonly string root;
        private readonly TcpListener listener;

        /// <summary>
        /// Starts serving root on the loopback address; port 0 takes any free port.
        /// </summary>
        public FileServer(string root, int port)
        {
            this.root = Path.GetFullPath(root);
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            new Thread(Accept) { IsBackground = true }.Start();
        }

        public int Port => ((IPEndPoint)listener.LocalEndpoint).Port;

        private void Accept()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = listener.AcceptTcpClient();
                }
                catch (Exception)
                {
                    // Stopped.
                    return;
                }
                ThreadPool.QueueUserWorkItem(_ => Serve(client));
            }
        }

        private void Serve(TcpClient client)
        {
            using (client)
            using (var stream = client.GetStream())
            {
                var reader = new StreamReader(stream, Encoding.ASCII);
                var requestLine = reader.ReadLine();
                // The headers are read and not used.
                while (!string.IsNullOrEmpty(reader.ReadLine()))
                {
                }
                var parts = (requestLine ?? "").Split(' ');
                var body = parts.Length >= 2 ? Read(parts[1]) : null;
                var status = body != null ? "200 OK" : "404 Not Found";
                body = body ?? new byte[0];
                var head = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
                stream.Write(head, 0, head.Length);
                stream.Write(body, 0, body.Length);
            }
        }

        /// <summary>
        /// The file that a request's target names: "http://host/path" from a client that uses this
        /// as its proxy, "/path" from a plain one. Null when there is no such file.
        /// </summary>
        private byte[] Read(string target)
        {
            Uri uri;
            var path = Uri.TryCreate(target, UriKind.Absolute, out uri) ? uri.AbsolutePath : target.Split('?')[0];
            var file = Path.Combine(root, Uri.UnescapeDataString(path).TrimStart('/'));
            return File.Exists(file) ? File.ReadAllBytes(file) : null;
        }

        public void Dispose()
        {
            listener.Stop();
        }

        static int Main(string[] args)
        {
            int port = 8080;
            if (args.Length < 1 || args.Length > 2 || (args.Length == 2 && !int.TryParse(args[1], out port)))
            {
                Console.Error.WriteLine("usage: LensServer FOLDER [PORT]");
                return 2;
            }
            using (var server = new FileServer(args[0], port))
            {
                Console.WriteLine("Serving " + args[0] + " at http://127.0.0.1:" + server.Port + "/");
                Thread.Sleep(Timeout.Infinite);
            }
            return 0;
        }
    }
}
