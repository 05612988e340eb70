using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Xunit;

namespace PDFUpdate.Tests
{
    // Runs the updater as the README does: a copy of the program folder (PDFUpdate.exe with the
    // WinRAR.exe stand-in beside it) started under Mono from that folder, on the test's X display.
    // After an update it stays open on its message box, so the test ends it.
    public class PDFUpdateTests : IDisposable
    {
        private readonly string _app = Path.Combine(Path.GetTempPath(), "PDFUpdate_" + Guid.NewGuid().ToString("N"));
        private Process _updater;
        private Process _mainProgram;

        public PDFUpdateTests()
        {
            Directory.CreateDirectory(Path.Combine(_app, "Update"));
            foreach (string file in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory))
            {
                string name = Path.GetFileName(file);
                if (!name.StartsWith("xunit", StringComparison.OrdinalIgnoreCase) && !name.StartsWith("PDFUpdate.Tests", StringComparison.Ordinal))
                    File.Copy(file, Path.Combine(_app, name));
            }
            File.Move(Path.Combine(_app, "verypdf.rar"), Path.Combine(_app, "Update", "verypdf.rar"));
            File.WriteAllText(Path.Combine(_app, "a.txt"), "old a");
            File.WriteAllText(Path.Combine(_app, "Update", "a.txt"), "new a");
            File.WriteAllText(Path.Combine(_app, "Update", "b.dat"), "new b");
            Directory.CreateDirectory(Path.Combine(_app, "VeryPdf"));
            File.WriteAllText(Path.Combine(_app, "VeryPdf", "readme.txt"), "old readme");
        }

        public void Dispose()
        {
            foreach (Process p in new[] { _updater, _mainProgram })
                if (p != null && !p.HasExited)
                    p.Kill();
            Directory.Delete(_app, true);
        }

        private string Read(string relative)
        {
            string path = Path.Combine(_app, relative);
            return File.Exists(path) ? File.ReadAllText(path) : null;
        }

        private void StartUpdater(string arguments)
        {
            var start = new ProcessStartInfo("mono", "PDFUpdate.exe " + arguments)
            {
                UseShellExecute = false,
                WorkingDirectory = _app
            };
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            _updater = Process.Start(start);
        }

        private static bool WaitFor(Func<bool> condition, int milliseconds = 20000)
        {
            var watch = Stopwatch.StartNew();
            while (watch.ElapsedMilliseconds < milliseconds)
            {
                if (condition())
                    return true;
                Thread.Sleep(100);
            }
            return condition();
        }

        [Fact]
        public void Update_WaitsForTheProgramToEnd_MovesEachFile_AndExtractsTheRar()
        {
            _mainProgram = Process.Start(new ProcessStartInfo("sleep", "4") { UseShellExecute = false });
            StartUpdater("Madoka " + _mainProgram.Id + " a.txt b.dat verypdf.rar");

            Thread.Sleep(2000);
            Assert.False(_mainProgram.HasExited);
            Assert.Equal("old a", Read("a.txt"));

            Assert.True(WaitFor(() => Read("VeryPdf/bin/tool.txt") != null));
            Assert.Equal("new a", Read("a.txt"));
            Assert.Equal("new b", Read("b.dat"));
            Assert.False(File.Exists(Path.Combine(_app, "Update", "a.txt")));
            Assert.Equal("VeryPdf readme, new version\n", Read("VeryPdf/readme.txt"));
            Assert.Equal("tool v2\n", Read("VeryPdf/bin/tool.txt"));
            // The "update finished" message box keeps it open.
            Thread.Sleep(500);
            Assert.False(_updater.HasExited);
        }

        [Theory]
        [InlineData("madoka {0} a.txt")]
        [InlineData("Other {0} a.txt")]
        [InlineData("Madoka {0}")]
        public void WrongFirstArgument_OrNoFile_EndsWithoutDoingAnything(string arguments)
        {
            StartUpdater(string.Format(arguments, Process.GetCurrentProcess().Id));

            Assert.True(_updater.WaitForExit(30000));
            Assert.Equal("old a", Read("a.txt"));
            Assert.Equal("new a", Read("Update/a.txt"));
        }

        [Fact]
        public void UnknownProcessId_ShowsTheFailureBox_AndMovesNothing()
        {
            var gone = Process.Start(new ProcessStartInfo("true") { UseShellExecute = false });
            gone.WaitForExit();
            StartUpdater("Madoka " + gone.Id + " a.txt verypdf.rar");

            Thread.Sleep(5000);
            Assert.False(_updater.HasExited);
            Assert.Equal("old a", Read("a.txt"));
            Assert.Equal("new a", Read("Update/a.txt"));
            Assert.Equal("old readme", Read("VeryPdf/readme.txt"));
        }
    }
}
