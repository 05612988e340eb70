using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using Xunit;

namespace SyromexCBSCustomizedClient.Tests
{
    /// <summary>
    /// Runs the client as its own process (it writes LiveUpdate.ini beside its exe) in a temp copy of
    /// its folder, with a recording xdg-open first on PATH so the pages it opens can be checked.
    /// </summary>
    public class ClientTests : IDisposable
    {
        const string Exe = "Syromex.CBSCustomizedClient.exe";
        readonly string dir = Path.Combine(Path.GetTempPath(), "cbs" + Guid.NewGuid().ToString("N"));
        readonly string app, opened, custom;

        public ClientTests()
        {
            app = Path.Combine(dir, "app");
            Directory.CreateDirectory(app);
            string bin = Path.GetDirectoryName(typeof(ClientTests).Assembly.Location);
            foreach (var f in new[] { Exe, Exe + ".config", "libkernel32.so", "libwininet.so", "libWSUtilities.so" })
                File.Copy(Path.Combine(bin, f), Path.Combine(app, f));
            opened = Path.Combine(dir, "opened.txt");
            string fake = Path.Combine(dir, "xdg-open");
            File.WriteAllText(fake, "#!/bin/sh\necho \"$1\" >> '" + opened + "'\n");
            Process.Start("chmod", "+x " + fake).WaitForExit();
            custom = Path.Combine(dir, "custom.xml");
            File.WriteAllText(custom,
                "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<Customize>\n" +
                "  <Setting Name=\"PID\"> 4711 </Setting>\n" +
                "  <Setting Name=\"EnableUpdate\">true</Setting>\n" +
                "  <URL Name=\"OrderPage\">https://shop.example/buy</URL>\n" +
                "  <Language Name=\"CHS\">\n" +
                "    <URL Name=\"OrderPage\">https://shop.example/buy?lang=chs&amp;v=2</URL>\n" +
                "  </Language>\n</Customize>\n");
        }

        public void Dispose()
        {
            try { Directory.Delete(dir, true); } catch (IOException) { }
        }

        int Run(params string[] args)
        {
            var info = new ProcessStartInfo("mono", "\"" + Path.Combine(app, Exe) + "\" " + string.Join(" ", args.Select(a => "\"" + a + "\"")))
            {
                UseShellExecute = false,
                WorkingDirectory = dir
            };
            info.EnvironmentVariables["PATH"] = dir + ":" + Environment.GetEnvironmentVariable("PATH");
            using (var p = Process.Start(info))
            {
                p.WaitForExit(60000);
                return p.ExitCode;
            }
        }

        string[] Opened => File.Exists(opened) ? File.ReadAllLines(opened) : new string[0];
        string LiveUpdate => Path.Combine(app, "LiveUpdate.ini");

        [Fact]
        public void AgentTypeOpensLanguagePageAndWritesLiveUpdateIni()
        {
            Assert.Equal(0, Run("/FilePath", custom, "/Language", "CHS", "/AgentType", "4"));
            Assert.Equal(new[] { "https://shop.example/buy?lang=chs&v=2" }, Opened);
            string ini = File.ReadAllText(LiveUpdate);
            Assert.Contains("ProductID=4711", ini);
            // EnableUpdate true is stored inverted.
            Assert.Contains("EnableUpdate=0", ini);
        }

        [Fact]
        public void RepairOrderPageFallsBackToRedirectWithProductId()
        {
            Run("/FilePath", custom, "/Language", "ENG", "/AgentType", "9");
            Assert.Equal(new[] { "http://cbs.redirect.example/go.php?pid=4711&m=c3" }, Opened);
        }

        [Fact]
        public void CustomizationFileThatFailsToLoadWritesAndOpensNothing()
        {
            Run("/FilePath", Path.Combine(dir, "missing.xml"), "/AgentType", "4");
            Assert.False(File.Exists(LiveUpdate));
            Assert.Empty(Opened);
        }

        [Fact]
        public void OpenUrlOpensOnlyThatLinkWhenOnline()
        {
            bool online = NetworkInterface.GetAllNetworkInterfaces().Any(n =>
                n.NetworkInterfaceType != NetworkInterfaceType.Loopback && n.OperationalStatus == OperationalStatus.Up
                && n.GetIPProperties().UnicastAddresses.Count > 0);
            Run("/FilePath", custom, "/OpenURL", "https://example.org/x", "/AgentType", "4");
            Assert.Equal(online ? new[] { "https://example.org/x" } : new string[0], Opened);
            Assert.False(File.Exists(LiveUpdate));
        }
    }
}
