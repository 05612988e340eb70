// Stand-in for the fax server's web API (a plain in-memory resource store on 127.0.0.1) so that
// 054_RightFaxDotNet's HTTP helpers can talk to something here. Every path is a resource:
// PUT/POST store the request body, GET returns it, DELETE removes it. Requests must carry the
// Basic credentials the server was started with (401 otherwise); unknown paths give 404.
// Errors are answered as JSON {"StatusCode":n,"Message":"..."}.
// Start: mono RightFaxServer.exe <port> <user> <password>
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace RightFaxServer
{
    public class FaxServer : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly Dictionary<string, KeyValuePair<string, byte[]>> _store = new Dictionary<string, KeyValuePair<string, byte[]>>();
        private readonly string _authorization;
        private Thread _thread;

        public FaxServer(int port, string user, string password)
        {
            Prefix = "http://127.0.0.1:" + port + "/";
            _authorization = "Basic " + Convert.ToBase64String(Encoding.Default.GetBytes(user + ":" + password));
            _listener.Prefixes.Add(Prefix);
        }

        public string Prefix { get; private set; }

        public void Start()
        {
            _listener.Start();
            _thread = new Thread(Loop) { IsBackground = true };
            _thread.Start();
        }

        public void Put(string path, string contentType, byte[] body)
        {
            lock (_store) _store["/" + path.TrimStart('/')] = new KeyValuePair<string, byte[]>(contentType, body);
        }

        public byte[] Get(string path)
        {
            lock (_store)
            {
                KeyValuePair<string, byte[]> entry;
                return _store.TryGetValue("/" + path.TrimStart('/'), out entry) ? entry.Value : null;
            }
        }

        private void Loop()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try { context = _listener.GetContext(); }
                catch (Exception) { return; }
                try { Handle(context); }
                catch (Exception ex) { Answer(context.Response, 500, ex.Message); }
            }
        }

        private void Handle(HttpListenerContext context)
        {
            HttpListenerRequest request = context.Request;
            HttpListenerResponse response = context.Response;
            if (request.Headers["Authorization"] != _authorization)
            {
                Answer(response, 401, "Unauthorized");
                return;
            }
            string path = request.Url.AbsolutePath;
            switch (request.HttpMethod)
            {
                case "GET":
                    KeyValuePair<string, byte[]> entry;
                    bool found;
                    lock (_store) found = _store.TryGetValue(path, out entry);
                    if (!found)
                    {
                        Answer(response, 404, "Not found: " + path);
                        return;
                    }
                    response.StatusCode = 200;
                    response.ContentType = entry.Key;
                    response.OutputStream.Write(entry.Value, 0, entry.Value.Length);
                    response.Close();
                    return;
                case "PUT":
                case "POST":
                    MemoryStream body = new MemoryStream();
                    request.InputStream.CopyTo(body);
                    Put(path, request.ContentType ?? "application/octet-stream", body.ToArray());
                    response.StatusCode = request.HttpMethod == "POST" ? 201 : 200;
                    response.Close();
                    return;
                case "DELETE":
                    bool removed;
                    lock (_store) removed = _store.Remove(path);
                    if (!removed)
                    {
                        Answer(response, 404, "Not found: " + path);
                        return;
                    }
                    response.StatusCode = 200;
                    response.Close();
                    return;
                default:
                    Answer(response, 405, "Method not allowed");
                    return;
            }
        }

        private static void Answer(HttpListenerResponse response, int status, string message)
        {
            byte[] body = Encoding.UTF8.GetBytes("{\"StatusCode\":" + status + ",\"Message\":\"" + message.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"}");
            response.StatusCode = status;
            response.ContentType = "application/json";
            response.OutputStream.Write(body, 0, body.Length);
            response.Close();
        }

        public void Dispose()
        {
            _listener.Close();
        }

        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8085;
            using (FaxServer server = new FaxServer(port, args.Length > 1 ? args[1] : "admin", args.Length > 2 ? args[2] : "admin"))
            {
                server.Start();
                Console.WriteLine("Fax web API stand-in listening on " + server.Prefix + " (Enter to stop)");
                Console.ReadLine();
            }
        }
    }
}
