using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Xunit;

namespace NetMappedDrive.Tests
{
    // Starts the daemon as the README does (mono NetMappedDrive.exe in the folder it serves). The
    // machine's mount table is replaced by a file listing made-up shares mounted on temp folders.
    public class NetMappedDriveTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "NetMappedDrive_" + Guid.NewGuid().ToString("N"));
        private Process _daemon;

        public NetMappedDriveTests()
        {
            Directory.CreateDirectory(Path.Combine(_dir, "share one"));
            Directory.CreateDirectory(Path.Combine(_dir, "home"));
        }

        public void Dispose()
        {
            if (_daemon != null && !_daemon.HasExited)
                _daemon.Kill();
            Directory.Delete(_dir, true);
        }

        private string Response
        {
            get { return Path.Combine(_dir, "netmappeddriverespone.ini"); }
        }

        private string Order
        {
            get { return Path.Combine(_dir, "netmappeddriveorder.ini"); }
        }

        private void StartDaemon(params string[] mountLines)
        {
            string mounts = Path.Combine(_dir, "mounts");
            File.WriteAllLines(mounts, mountLines);
            var start = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "NetMappedDrive.exe") + "\"")
            {
                UseShellExecute = false,
                WorkingDirectory = _dir
            };
            start.EnvironmentVariables["SYSTEM_MANAGEMENT_MOUNTS"] = mounts;
            _daemon = Process.Start(start);
        }

        private static bool WaitFor(Func<bool> condition, int milliseconds = 15000)
        {
            var watch = Stopwatch.StartNew();
            while (watch.ElapsedMilliseconds < milliseconds)
            {
                if (condition())
                    return true;
                Thread.Sleep(50);
            }
            return condition();
        }

        [Fact]
        public void AtStart_WritesEachMappedNetworkDrive_NumberedFromZero()
        {
            string share = Path.Combine(_dir, "share one");
            StartDaemon(
                "/dev/vda1 / ext4 rw,relatime 0 0",
                "proc /proc proc rw 0 0",
                "//fileserver/public " + share.Replace(" ", "\\040") + " cifs rw 0 0",
                "nas:/export/home /dev/shm nfs4 rw 0 0");

            Assert.True(WaitFor(() => File.Exists(Response) && File.ReadAllText(Response).Contains("[mappeddrive1]")));
            Thread.Sleep(300);
            string[] lines = File.ReadAllLines(Response);
            Assert.Equal("[mappeddrive0]", lines[0]);
            Assert.Equal("DeviceID=" + share, lines[1]);
            Assert.Equal("ProviderName=//fileserver/public", lines[2]);
            Assert.StartsWith("FreeSpace=", lines[3]);
            Assert.StartsWith("Size=", lines[4]);
            Assert.True(ulong.Parse(lines[4].Substring(5)) >= ulong.Parse(lines[3].Substring(10)));
            Assert.True(ulong.Parse(lines[4].Substring(5)) > 0);
            Assert.Equal("[mappeddrive1]", lines[5]);
            Assert.Equal("ProviderName=nas:/export/home", lines[7]);
            // Each mount's own statvfs sizes: the temp folder's file system is not /dev/shm's.
            Assert.NotEqual(lines[4], lines[9]);
            Assert.Equal(10, lines.Length);
        }

        [Fact]
        public void Order_RefreshesOnlyOnANonEmptyUpdate_ThenIsDeleted()
        {
            StartDaemon("//fileserver/public " + Path.Combine(_dir, "home") + " cifs rw 0 0");
            Assert.True(WaitFor(() => File.Exists(Response)));
            Thread.Sleep(300);
            File.Delete(Response);

            File.WriteAllText(Order, "[order]\r\nupdate=\r\n");
            Thread.Sleep(1000);
            Assert.False(File.Exists(Response));
            Assert.True(File.Exists(Order));

            File.WriteAllText(Order, "[order]\r\nupdate=1\r\n");
            Assert.True(WaitFor(() => !File.Exists(Order)));
            Assert.Contains("ProviderName=//fileserver/public", File.ReadAllText(Response));
        }

        [Fact]
        public void WithoutNetworkMounts_NothingIsWritten()
        {
            StartDaemon("/dev/vda1 / ext4 rw 0 0", "tmpfs /tmp tmpfs rw 0 0");
            File.WriteAllText(Order, "[order]\r\nupdate=1\r\n");
            Assert.True(WaitFor(() => !File.Exists(Order)));
            Assert.False(File.Exists(Response));
        }
    }
}
