// Stand-in for the communication server's message interface (the "tws" SOAP service the import
// connector polls at its connection's server URL): ReceiveMessage, ViewMessage and Confirm on
// 127.0.0.1. Messages are placed as files in the store folder, one sub-folder per queue.
// Every call carries the connector's licence element (SOAP header "credentials"); like every
// licence stand-in here this server never accepts one, so each call is answered with a SOAP
// fault that names the refused licence element (and, for ReceiveMessage, the waiting messages).
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace PrinolorMessageServer
{
    public class MessageServer : IDisposable
    {
        private static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
        private readonly HttpListener _listener = new HttpListener();
        private readonly string _store;
        private Thread _thread;

        /// <summary>
        /// prefix: e.g. http://127.0.0.1:25086/ ; store: folder holding the queues.
        /// </summary>
        public MessageServer(string prefix, string store)
        {
            _listener.Prefixes.Add(prefix.EndsWith("/") ? prefix : prefix + "/");
            _store = store;
        }

        public void Start()
        {
            Directory.CreateDirectory(_store);
            _listener.Start();
            _thread = new Thread(Serve) { IsBackground = true };
            _thread.Start();
        }

        public void Dispose()
        {
            _listener.Close();
        }

        private void Serve()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = _listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                try
                {
                    Handle(context);
                }
                catch (Exception ex)
                {
                    Console.Error.WriteLine(ex);
                }
            }
        }

        private void Handle(HttpListenerContext context)
        {
            XDocument request;
            using (StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
            {
                request = XDocument.Parse(reader.ReadToEnd());
            }
            XElement body = request.Root.Element(Soap + "Body");
            XElement operation = body == null ? null : body.Elements().FirstOrDefault();
            XElement header = request.Root.Element(Soap + "Header");
            bool hasLicence = header != null && header.Elements().Any(e => e.Name.LocalName == "credentials");
            string name = operation == null ? "(none)" : operation.Name.LocalName;

            string reason = hasLicence ? "Licence element refused" : "No licence element";
            if (name == "ReceiveMessage")
            {
                XElement queue = operation.Elements().FirstOrDefault(e => e.Name.LocalName == "Queue");
                string queueName = queue == null ? string.Empty : queue.Value;
                string folder = Path.Combine(_store, queueName);
                int waiting = Directory.Exists(folder) ? Directory.GetFiles(folder).Length : 0;
                reason += string.Format("; {0} message(s) waiting in queue '{1}'", waiting, queueName);
            }
            Console.WriteLine("{0} {1}: {2}", DateTime.Now.ToString("HH:mm:ss"), name, reason);

            XDocument fault = new XDocument(
                new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", Soap),
                    new XElement(Soap + "Body",
                        new XElement(Soap + "Fault",
                            new XElement("faultcode", "soap:Client"),
                            new XElement("faultstring", name + ": " + reason)))));
            byte[] bytes = Encoding.UTF8.GetBytes(fault.ToString());
            context.Response.StatusCode = 500;
            context.Response.ContentType = "text/xml; charset=utf-8";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        /// <summary>
        /// PrinolorMessageServer.exe [prefix] [store]; defaults http://127.0.0.1:25086/ and
        /// ./store. Stops on Enter.
        /// </summary>
        public static void Main(string[] args)
        {
            string prefix = args.Length > 0 ? args[0] : "http://127.0.0.1:25086/";
            string store = args.Length > 1 ? args[1] : Path.Combine(Directory.GetCurrentDirectory(), "store");
            using (MessageServer server = new MessageServer(prefix, store))
            {
                server.Start();
                Console.WriteLine("Message server stand-in on {0}, store {1}. Enter stops.", prefix, store);
                if (Console.ReadLine() == null) Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
