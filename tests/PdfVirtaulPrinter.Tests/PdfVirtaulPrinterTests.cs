using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using Microsoft.Win32;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using Xunit;

namespace PdfVirtaulPrinter.Tests
{
    /// <summary>
    /// The program's commands, run as the program is run: PdfVirtaulPrinter.exe under Mono, with
    /// printers and settings in Mono's registry and Ghostscript converting.
    /// </summary>
    public class PdfVirtaulPrinterTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "vprinter-tests-" + Guid.NewGuid().ToString("N"));
        private readonly string printer = "VPTest" + Guid.NewGuid().ToString("N").Substring(0, 8);

        public PdfVirtaulPrinterTests()
        {
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
            Registry.CurrentUser.DeleteSubKeyTree(printer, false);
            Registry.LocalMachine.DeleteSubKeyTree(@"SYSTEM\CurrentControlSet\Control\Print\Printers\" + printer, false);
        }

        private static int Run(out string output, params string[] args)
        {
            string exe = Path.Combine(Path.GetDirectoryName(typeof(PdfVirtaulPrinterTests).Assembly.Location), "PdfVirtaulPrinter.exe");
            var psi = new ProcessStartInfo("mono", "\"" + exe + "\" " + string.Join(" ", Array.ConvertAll(args, a => "\"" + a + "\"")))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            };
            psi.EnvironmentVariables["MONO_IOMAP"] = "all";
            using (var p = Process.Start(psi))
            {
                output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                return p.ExitCode;
            }
        }

        private string MakePdf(string name, int pages)
        {
            string path = Path.Combine(dir, name);
            using (var doc = new PdfDocument())
            {
                for (int i = 0; i < pages; i++)
                    doc.AddPage();
                doc.Save(path);
            }
            return path;
        }

        private string MakeIni(string name, string outputFormat, params string[] files)
        {
            var ini = new StringBuilder("[inFile]\r\nnumber=" + files.Length + "\r\n");
            for (int i = 0; i < files.Length; i++)
                ini.Append(i + 1).Append('=').Append(files[i]).Append("\r\n");
            ini.Append("[def]\r\nConversionProfiles=<默认配置>\r\nOutputFormat=" + outputFormat + "\r\nTitle=Quarterly report\r\n");
            string path = Path.Combine(dir, name);
            File.WriteAllText(path, ini.ToString());
            return path;
        }

        private static string IniValue(string ini, string section, string key)
        {
            string current = null;
            foreach (string line in File.ReadAllLines(ini))
            {
                if (line.StartsWith("[")) current = line.Trim('[', ']');
                else if (current == section && line.StartsWith(key + "=")) return line.Substring(key.Length + 1);
            }
            return null;
        }

        private static int PageCount(string pdf)
        {
            using (var doc = PdfReader.Open(pdf, PdfDocumentOpenMode.Import))
                return doc.PageCount;
        }

        [Fact]
        public void InitPrint_InstallsThePrinterAndSavesTranslatedSettings()
        {
            string program = Path.Combine(dir, "receiver");
            string output;

            Assert.Equal(1, Run(out output, "initprint", printer, program, printer));

            using (var key = Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Control\Print\Printers\" + printer))
                Assert.Equal("pdfcmon", key.GetValue("Port"));
            using (var key = Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Control\Print\Monitors\pdfcmon\Ports"))
                Assert.Equal(program, key.GetValue("Program"));
            using (var key = Registry.CurrentUser.OpenSubKey(printer + @"\Settings\ApplicationSettings"))
                Assert.Equal("zh-Hans", key.GetValue("Language"));
            using (var key = Registry.CurrentUser.OpenSubKey(printer + @"\Settings\ConversionProfiles\0"))
            {
                Assert.Equal("DefaultGuid", key.GetValue("Guid"));
                Assert.Equal("<默认配置>", key.GetValue("Name"));
            }
            Assert.Equal(1, Run(out output, "initprint", printer, program, printer));
            Assert.Contains("exists print", output);
        }

        [Fact]
        public void InitPrint_RepairsStoredSettings()
        {
            using (var settings = Registry.CurrentUser.CreateSubKey(printer + @"\Settings\ConversionProfiles"))
            {
                settings.SetValue("numClasses", "3");
                foreach (var p in new[] { new[] { "0", "same", "Mine", "False" }, new[] { "1", "same", "Copy", "False" }, new[] { "2", "shared", "Shared", "True" } })
                    using (var profile = settings.CreateSubKey(p[0]))
                    {
                        profile.SetValue("Guid", p[1]);
                        profile.SetValue("Name", p[2]);
                        using (var props = profile.CreateSubKey("Properties"))
                            props.SetValue("IsShared", p[3]);
                    }
            }
            string output;

            Assert.Equal(1, Run(out output, "initprint", printer, Path.Combine(dir, "receiver"), printer));

            using (var profiles = Registry.CurrentUser.OpenSubKey(printer + @"\Settings\ConversionProfiles"))
            {
                // The shared profile is not saved; the duplicate GUID is replaced; the missing
                // default profile is added and translated.
                Assert.Equal("3", profiles.GetValue("numClasses"));
                var guids = new string[3];
                var names = new string[3];
                for (int i = 0; i < 3; i++)
                    using (var p = profiles.OpenSubKey(i.ToString()))
                    {
                        guids[i] = (string)p.GetValue("Guid");
                        names[i] = (string)p.GetValue("Name");
                    }
                Assert.Equal(new[] { "Mine", "Copy", "<默认配置>" }, names);
                Assert.Equal("same", guids[0]);
                Assert.NotEqual("same", guids[1]);
                Assert.Equal("DefaultGuid", guids[2]);
            }
        }

        [Fact]
        public void Export_ConvertsTheIniFilesIntoOnePdf()
        {
            string ini = MakeIni("job.ini", "0", MakePdf("a.pdf", 2), MakePdf("b.pdf", 1));
            string result = Path.Combine(dir, "out", "result.pdf");
            string output;

            Assert.Equal(1, Run(out output, "export", printer, ini, result));

            Assert.Equal(3, PageCount(result));
            using (var doc = PdfReader.Open(result, PdfDocumentOpenMode.Import))
                Assert.Equal("Quarterly report", doc.Info.Title);
            Assert.Null(IniValue(ini, "error", "message"));
        }

        [Fact]
        public void Export_StampsTheWatermarkOnEveryPage()
        {
            // The font list is Windows' one in Mono's registry; this machine's DejaVu Sans is registered there.
            const string fonts = @"SOFTWARE\Microsoft\Windows NT\CurrentVersion\Fonts";
            using (var key = Registry.LocalMachine.CreateSubKey(fonts))
                key.SetValue(printer, "/usr/share/fonts/truetype/dejavu/DejaVuSans.ttf");
            string result = Path.Combine(dir, "out", "stamped.pdf");
            string output;
            try
            {
                Assert.Equal(1, Run(out output, "export", printer, MakeIni("job.ini", "0", MakePdf("a.pdf", 2)), result, "CONFIDENTIAL"));
            }
            finally
            {
                using (var key = Registry.LocalMachine.CreateSubKey(fonts))
                    key.DeleteValue(printer);
            }

            var pdftotext = Process.Start(new ProcessStartInfo("pdftotext", "-raw \"" + result + "\" -") { UseShellExecute = false, RedirectStandardOutput = true });
            // The turned text comes out one letter a line.
            string[] pages = pdftotext.StandardOutput.ReadToEnd().Replace("\n", "").Split('\f');
            pdftotext.WaitForExit();
            Assert.All(new[] { pages[0], pages[1] }, page => Assert.Contains("CONFIDENTIAL", page));
        }

        [Fact]
        public void Export_NumbersPageImagesAndHonoursThePageCount()
        {
            string pdf = MakePdf("a.pdf", 2);
            string output;

            Assert.Equal(1, Run(out output, "export", printer, MakeIni("png.ini", "5", pdf), Path.Combine(dir, "all", "page.png")));
            Assert.Equal(new[] { "page1.png", "page2.png" }, Array.ConvertAll(Directory.GetFiles(Path.Combine(dir, "all")), Path.GetFileName).OrderBy());

            Assert.Equal(1, Run(out output, "export", printer, MakeIni("one.ini", "5", pdf), Path.Combine(dir, "one", "page.png"), "", "1"));
            Assert.Equal(new[] { "page.png" }, Array.ConvertAll(Directory.GetFiles(Path.Combine(dir, "one")), Path.GetFileName));
        }

        [Fact]
        public void Export_Failures_AreReportedInTheIni()
        {
            string output;
            string missing = MakeIni("missing.ini", "0", Path.Combine(dir, "absent.pdf"));
            Assert.Equal(0, Run(out output, "export", printer, missing, Path.Combine(dir, "out.pdf")));
            Assert.False(string.IsNullOrEmpty(IniValue(missing, "error", "message")));

            // A relative output path is not moved to: nothing is written and the command fails.
            string relative = MakeIni("relative.ini", "0", MakePdf("a.pdf", 1));
            Assert.Equal(0, Run(out output, "export", printer, relative, "out.pdf"));
            Assert.Contains("invalid rooted out path", output);
        }

        [Fact]
        public void InfoDataFile_ConvertsASpooledJob()
        {
            string spool = Path.Combine(dir, "spool");
            Directory.CreateDirectory(spool);
            File.Copy(MakePdf("job.pdf", 2), Path.Combine(spool, "job.pdf"));
            string inf = Path.Combine(spool, "job.inf");
            File.WriteAllText(inf, "[0]\r\nSpoolFileName=job.pdf\r\nDocumentTitle=Spooled\r\nUserName=alice\r\n", Encoding.Unicode);
            string ini = Path.Combine(dir, "set.ini");
            File.WriteAllText(ini, "[def]\r\nConversionProfiles=<默认配置>\r\n");
            string result = Path.Combine(dir, "spooled.pdf");
            string output;

            Assert.Equal(1, Run(out output, "infodatafile", printer, ini, result, inf));

            Assert.Equal(2, PageCount(result));
            using (var doc = PdfReader.Open(result, PdfDocumentOpenMode.Import))
                Assert.Equal("alice", doc.Info.Author);
            Assert.False(File.Exists(inf));
        }
    }

    internal static class Sorting
    {
        public static string[] OrderBy(this string[] values)
        {
            Array.Sort(values, StringComparer.Ordinal);
            return values;
        }
    }
}
