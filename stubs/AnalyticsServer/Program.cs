// Stand-in for the web-analytics service (a tracking endpoint such as matomo.php) that
// 047_PDFConverter reports usage events to. It listens on 127.0.0.1, answers every request with
// 204 No Content and prints the event (category, action, name) of each request. It stores nothing.
//   AnalyticsServer [port]        (default 8089, the port in 047's App.config)
using System;
using System.Net;

namespace AnalyticsServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8089;
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            Console.WriteLine("Analytics stand-in on http://127.0.0.1:" + port + "/");
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                var q = context.Request.QueryString;
                Console.WriteLine("{0:u} site={1} event={2}/{3}/{4}", DateTime.UtcNow, q["idsite"], q["e_c"], q["e_a"], q["e_n"]);
                context.Response.StatusCode = 204;
                context.Response.Close();
            }
        }
    }
}
