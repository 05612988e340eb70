// Stand-in server start: DmsWorkServer.exe --port N --root <folder with users.json and databases>
// Prints the server address to log in to (cIM2Login.Login's argument).
using System;
using System.Threading;

namespace DmsWorkServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int nPort = 5081;
            string sRoot = null;
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                if (args[i] == "--port") nPort = int.Parse(args[i + 1]);
                else if (args[i] == "--root") sRoot = args[i + 1];
            }
            if (sRoot == null)
            {
                Console.Error.WriteLine("usage: DmsWorkServer.exe [--port N] --root <folder>");
                return 2;
            }
            using (var oServer = new DmsServer(sRoot))
            {
                oServer.Start(nPort);
                Console.WriteLine("Document server stand-in at " + oServer.ServerUrl);
                Thread.Sleep(Timeout.Infinite);
            }
            return 0;
        }
    }
}
