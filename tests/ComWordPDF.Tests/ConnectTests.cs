using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;
using WordAddinHost;
using Xunit;

namespace ComWordPDF.Tests
{
    // The add-in reads the converter's path from HKLM App Paths (Mono's file-backed registry) and
    // builds its output folder from backslash paths, so these tests need MONO_IOMAP=all.
    public class ConnectTests : IDisposable
    {
        private const string AppPaths = "SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\App Paths\\pdfconverter";
        private readonly string _dir = "/tmp/cwp" + Guid.NewGuid().ToString("N");
        private readonly string _log;

        public ConnectTests()
        {
            Directory.CreateDirectory(_dir);
            _log = Path.Combine(_dir, "args.txt");
            Environment.SetEnvironmentVariable("PDFCONVERTER_LOG", _log);
        }

        public void Dispose()
        {
            Registry.LocalMachine.DeleteSubKeyTree(AppPaths, false);
            Directory.Delete(_dir, true);
        }

        private static string AddIn
        {
            get { return typeof(ComWordPDF.Connect).Assembly.Location; }
        }

        private WordHost HostWith(string document)
        {
            Microsoft.Office.Interop.Word.Application word = new Microsoft.Office.Interop.Word.Application();
            word.Documents.Open(document);
            return new WordHost(AddIn, word);
        }

        private void InstallConverter()
        {
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "pdfconverter.exe"), Path.Combine(_dir, "pdfconverter.exe"));
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(AppPaths))
            {
                key.SetValue("", _dir.Replace('/', '\\') + "\\pdfconverter.exe");
            }
        }

        [Fact]
        public void PdfButtonSavesCopiesAndStartsTheConverterWithCode400()
        {
            InstallConverter();
            string document = Path.Combine(_dir, "letter.docx");
            File.WriteAllText(document, "old");
            WordHost host = HostWith(document);
            host.Word.ActiveDocument.SetContent(Encoding.ASCII.GetBytes("edited"));

            host.Click("btn_pdf");

            Assert.Single(host.Messages);
            Assert.True(host.Word.ActiveDocument.Saved);
            Assert.Equal("edited", File.ReadAllText(document));
            string copy = Directory.GetFiles(Path.Combine(_dir, "output"), "letter.docx", SearchOption.AllDirectories).Single();
            Assert.Equal("edited", File.ReadAllText(copy));
            // The converter runs on its own: wait until its line is written, not only its file created.
            for (int i = 0; i < 100 && !(File.Exists(_log) && File.ReadAllText(_log).EndsWith("\n")); i++) System.Threading.Thread.Sleep(100);
            string[] args = File.ReadAllText(_log).TrimEnd().Split('\t');
            Assert.Equal("400", args[0]);
            Assert.Equal(copy, args[1].Replace('\\', '/'));
            host.Shutdown();
        }

        [Fact]
        public void RibbonGetsAPictureForEveryButton()
        {
            string document = Path.Combine(_dir, "a.docx");
            File.WriteAllText(document, "x");
            WordHost host = HostWith(document);
            Assert.Equal(9, host.Images.Count);
            Assert.All(host.Images.Values, image => Assert.Equal(32, image.Width));
        }

        [Fact]
        public void WithoutAnInstalledConverterItAsksAndStartsNothing()
        {
            string document = Path.Combine(_dir, "b.docx");
            File.WriteAllText(document, "x");
            WordHost host = HostWith(document);
            host.Answer = DialogResult.No;

            host.Click("btn_txt");

            Assert.Single(host.Messages);
            Assert.False(Directory.Exists(Path.Combine(_dir, "output")));
            Assert.False(File.Exists(_log));
        }
    }
}
