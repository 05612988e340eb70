// Stand-in web server for the WebForms parts (what xsp4 does; Debian's xsp4 4.2 does not start
// under Mono 6.8). It runs the ASP.NET application in <root> in its own application domain
// (System.Web.Hosting) and answers HTTP requests on 127.0.0.1:<port> through HttpListener.
// WebFormsHost.exe must sit in <root>/bin (the parts reference this project for that).
// Start: MONO_IOMAP=all mono <root>/bin/WebFormsHost.exe <root> <port>
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;
using System.Web.Hosting;

namespace WebFormsHost
{
    [Serializable]
    public class RequestData
    {
        public string Method;
        public string Path;
        public string Query;
        public string[] HeaderNames;
        public string[] HeaderValues;
        public byte[] Body;
    }

    [Serializable]
    public class ResponseData
    {
        public int Status = 200;
        public string StatusText = "OK";
        public List<string> HeaderNames = new List<string>();
        public List<string> HeaderValues = new List<string>();
        public byte[] Body;
    }

    /// <summary>Lives in the application's domain and runs one request at a time through HttpRuntime.</summary>
    public class RequestHandler : MarshalByRefObject
    {
        public ResponseData Process(RequestData request)
        {
            WorkerRequest worker = new WorkerRequest(request);
            HttpRuntime.ProcessRequest(worker);
            worker.Done.WaitOne();
            worker.Response.Body = worker.Output.ToArray();
            return worker.Response;
        }

        public override object InitializeLifetimeService()
        {
            return null;
        }
    }

    internal class WorkerRequest : SimpleWorkerRequest
    {
        private readonly RequestData _request;
        internal readonly ResponseData Response = new ResponseData();
        internal readonly MemoryStream Output = new MemoryStream();
        internal readonly ManualResetEvent Done = new ManualResetEvent(false);

        public WorkerRequest(RequestData request)
            : base(request.Path.TrimStart('/'), request.Query ?? string.Empty, null)
        {
            _request = request;
        }

        private string Header(string name)
        {
            for (int i = 0; i < _request.HeaderNames.Length; i++)
            {
                if (string.Equals(_request.HeaderNames[i], name, StringComparison.OrdinalIgnoreCase)) return _request.HeaderValues[i];
            }
            return null;
        }

        public override string GetHttpVerbName() { return _request.Method; }
        public override string GetUriPath() { return _request.Path; }
        public override string GetFilePath() { return _request.Path; }
        public override string GetRawUrl() { return string.IsNullOrEmpty(_request.Query) ? _request.Path : _request.Path + "?" + _request.Query; }
        public override string GetKnownRequestHeader(int index) { return Header(GetKnownRequestHeaderName(index)); }
        public override string GetUnknownRequestHeader(string name) { return Header(name); }

        public override string[][] GetUnknownRequestHeaders()
        {
            List<string[]> headers = new List<string[]>();
            for (int i = 0; i < _request.HeaderNames.Length; i++)
            {
                if (GetKnownRequestHeaderIndex(_request.HeaderNames[i]) < 0) headers.Add(new[] { _request.HeaderNames[i], _request.HeaderValues[i] });
            }
            return headers.ToArray();
        }

        public override byte[] GetPreloadedEntityBody() { return _request.Body; }
        public override int GetPreloadedEntityBodyLength() { return _request.Body == null ? 0 : _request.Body.Length; }
        public override int GetTotalEntityBodyLength() { return GetPreloadedEntityBodyLength(); }
        public override bool IsEntireEntityBodyIsPreloaded() { return true; }
        public override int ReadEntityBody(byte[] buffer, int size) { return 0; }
        public override string GetRemoteAddress() { return "127.0.0.1"; }
        public override string GetLocalAddress() { return "127.0.0.1"; }

        public override void SendStatus(int statusCode, string statusDescription)
        {
            Response.Status = statusCode;
            Response.StatusText = statusDescription;
        }

        public override void SendKnownResponseHeader(int index, string value)
        {
            SendUnknownResponseHeader(GetKnownResponseHeaderName(index), value);
        }

        public override void SendUnknownResponseHeader(string name, string value)
        {
            Response.HeaderNames.Add(name);
            Response.HeaderValues.Add(value);
        }

        public override void SendResponseFromMemory(byte[] data, int length)
        {
            Output.Write(data, 0, length);
        }

        public override void SendResponseFromFile(string filename, long offset, long length)
        {
            using (FileStream file = File.OpenRead(filename))
            {
                file.Seek(offset, SeekOrigin.Begin);
                byte[] buffer = new byte[length < 0 ? file.Length - offset : length];
                int read = file.Read(buffer, 0, buffer.Length);
                Output.Write(buffer, 0, read);
            }
        }

        public override void SendResponseFromFile(IntPtr handle, long offset, long length)
        {
            throw new NotSupportedException("Sending from a file handle");
        }

        public override void FlushResponse(bool finalFlush) { }

        public override void EndOfRequest()
        {
            Done.Set();
        }
    }

    public static class Server
    {
        /// <summary>Creates the application domain for the site in root and returns its request handler.</summary>
        public static RequestHandler Load(string root)
        {
            return (RequestHandler)ApplicationHost.CreateApplicationHost(typeof(RequestHandler), "/", Path.GetFullPath(root));
        }

        /// <summary>Answers requests on prefix (e.g. http://127.0.0.1:8080/) until the listener is closed.</summary>
        public static void Serve(HttpListener listener, RequestHandler handler)
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); }
                catch (Exception) { return; }
                try
                {
                    HttpListenerRequest request = context.Request;
                    MemoryStream body = new MemoryStream();
                    request.InputStream.CopyTo(body);
                    RequestData data = new RequestData
                    {
                        Method = request.HttpMethod,
                        Path = request.Url.AbsolutePath,
                        Query = request.Url.Query.TrimStart('?'),
                        HeaderNames = request.Headers.AllKeys,
                        HeaderValues = Array.ConvertAll(request.Headers.AllKeys, k => request.Headers[k]),
                        Body = body.ToArray()
                    };
                    ResponseData answer;
                    lock (handler) answer = handler.Process(data);
                    HttpListenerResponse response = context.Response;
                    response.StatusCode = answer.Status;
                    response.StatusDescription = answer.StatusText ?? string.Empty;
                    for (int i = 0; i < answer.HeaderNames.Count; i++)
                    {
                        string name = answer.HeaderNames[i];
                        if (name.Equals("Content-Length", StringComparison.OrdinalIgnoreCase) || name.Equals("Transfer-Encoding", StringComparison.OrdinalIgnoreCase)) continue;
                        if (name.Equals("Content-Type", StringComparison.OrdinalIgnoreCase)) response.ContentType = answer.HeaderValues[i];
                        else response.Headers.Add(name, answer.HeaderValues[i]);
                    }
                    response.ContentLength64 = answer.Body.Length;
                    response.OutputStream.Write(answer.Body, 0, answer.Body.Length);
                    response.Close();
                }
                catch (Exception ex)
                {
                    try
                    {
                        byte[] text = Encoding.UTF8.GetBytes(ex.ToString());
                        context.Response.StatusCode = 500;
                        context.Response.OutputStream.Write(text, 0, text.Length);
                        context.Response.Close();
                    }
                    catch (Exception) { }
                }
            }
        }

        public static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: WebFormsHost.exe <site root> <port>");
                return 2;
            }
            RequestHandler handler = Load(args[0]);
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + args[1] + "/");
            listener.Start();
            Console.WriteLine("Serving " + Path.GetFullPath(args[0]) + " on http://127.0.0.1:" + args[1] + "/ (Ctrl+C to stop)");
            Serve(listener, handler);
            return 0;
        }
    }
}
