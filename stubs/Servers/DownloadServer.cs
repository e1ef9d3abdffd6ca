// Stand-in for the game's download server: serves the files of one folder over HTTP on 127.0.0.1.
// A missing file answers 404. Every requested path is printed and kept in Requests.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading.Tasks;

namespace Servers
{
    public sealed class DownloadServer : IDisposable
    {
        readonly HttpListener listener = new HttpListener();
        readonly string root;
        public readonly List<string> Requests = new List<string>();

        public DownloadServer(string root, int port)
        {
            this.root = Path.GetFullPath(root);
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            Task.Run(Serve);
        }

        async Task Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = await listener.GetContextAsync(); }
                catch (Exception) { return; }
                string path = Uri.UnescapeDataString(context.Request.Url.AbsolutePath).TrimStart('/');
                lock (Requests) Requests.Add(path);
                string file = Path.GetFullPath(Path.Combine(root, path));
                if (file.StartsWith(root) && File.Exists(file))
                {
                    byte[] data = File.ReadAllBytes(file);
                    context.Response.ContentLength64 = data.Length;
                    context.Response.OutputStream.Write(data, 0, data.Length);
                }
                else
                {
                    context.Response.StatusCode = 404;
                }
                Console.WriteLine("GET /" + path + " " + context.Response.StatusCode);
                context.Response.Close();
            }
        }

        public void Dispose() { listener.Close(); }
    }
}
