// Stand-in server start: EvlavelCloudApi.exe --port N --accounts accounts.json
// Prints the master API address to give the login (AzureAuthentication.b's sAzureMaster) and, later,
// each one-time code it "sends".
using System;
using System.IO;
using System.Threading;
using System.Web.Script.Serialization;

namespace EvlavelCloudApi
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int nPort = 5080;
            string sAccounts = null;
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                if (args[i] == "--port") nPort = int.Parse(args[i + 1]);
                else if (args[i] == "--accounts") sAccounts = args[i + 1];
            }
            if (sAccounts == null)
            {
                Console.Error.WriteLine("usage: EvlavelCloudApi.exe [--port N] --accounts accounts.json");
                return 2;
            }
            var oAccounts = new JavaScriptSerializer().Deserialize<AccountList>(File.ReadAllText(sAccounts));
            using (var oServer = new CloudApiServer(oAccounts, Console.Out))
            {
                oServer.Start(nPort);
                Console.WriteLine("Evlavel 365 API stand-in at " + oServer.BaseUrl);
                Thread.Sleep(Timeout.Infinite);
            }
            return 0;
        }
    }
}
