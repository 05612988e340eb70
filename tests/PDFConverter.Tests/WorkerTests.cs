using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using Xunit;

namespace PDFConverter.Tests
{
    /// <summary>
    /// The hidden worker's jobs as its host drives them: the test listens on 127.0.0.1, starts
    /// "PDFConverter.exe &lt;port&gt;" and exchanges messages with it (IcpMemory stand-in over TCP).
    /// </summary>
    public class WorkerTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "pdfconverter-tests-" + Guid.NewGuid().ToString("N")) + "/";

        public WorkerTests()
        {
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        private sealed class Worker : IDisposable
        {
            private readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            private readonly Process process;
            private readonly TcpClient client;
            private readonly StreamReader reader;
            private readonly StreamWriter writer;

            public Worker()
            {
                listener.Start();
                int port = ((IPEndPoint)listener.LocalEndpoint).Port;
                string exe = Path.Combine(Path.GetDirectoryName(typeof(WorkerTests).Assembly.Location), "PDFConverter.exe");
                var psi = new ProcessStartInfo("mono", "\"" + exe + "\" " + port) { UseShellExecute = false, RedirectStandardOutput = true };
                process = Process.Start(psi);
                var accept = listener.AcceptTcpClientAsync();
                Assert.True(accept.Wait(TimeSpan.FromSeconds(60)), "the worker did not connect");
                client = accept.Result;
                reader = new StreamReader(client.GetStream(), new UTF8Encoding(false));
                writer = new StreamWriter(client.GetStream(), new UTF8Encoding(false)) { AutoFlush = true, NewLine = "\n" };
            }

            public void Send(string request)
            {
                writer.WriteLine(request);
            }

            public bool Exited()
            {
                return process.WaitForExit(30000);
            }

            public string Ask(string request)
            {
                writer.WriteLine(request);
                var line = reader.ReadLineAsync();
                Assert.True(line.Wait(TimeSpan.FromSeconds(60)), "no reply to " + request);
                return line.Result;
            }

            public void Dispose()
            {
                if (!process.WaitForExit(10000))
                    process.Kill();
                client.Close();
                listener.Stop();
            }
        }

        internal static string MakePdf(string dir, string name, int pages)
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

        private static int PageCount(string pdf)
        {
            using (var doc = PdfReader.Open(pdf, PdfDocumentOpenMode.Import))
                return doc.PageCount;
        }

        [Fact]
        public void PageCount_ThenExit()
        {
            string pdf = MakePdf(dir, "three.pdf", 3);
            using (var worker = new Worker())
            {
                Assert.Equal("<ppdfto|3|" + pdf + ">", worker.Ask("<ppdfto|0|1|" + pdf + ">"));
                Assert.Equal("<ppdfto|-1|" + dir + "absent.pdf>", worker.Ask("<ppdfto|0|1|" + dir + "absent.pdf>"));
                worker.Send("<exit|0|0|->");
                Assert.True(worker.Exited(), "the worker did not exit");
            }
        }

        [Fact]
        public void Split_WritesThePagesOfTheRange()
        {
            string pdf = MakePdf(dir, "four.pdf", 4);
            using (var worker = new Worker())
                Assert.Equal("<okoperto|0|" + pdf + "|" + dir + "four_split.pdf>", worker.Ask("<operto|0|1|" + pdf + "*" + dir + "|2-3||split>"));
            Assert.Equal(2, PageCount(dir + "four_split.pdf"));
        }

        [Fact]
        public void PdfToImages_WritesOneImagePerPage()
        {
            string pdf = MakePdf(dir, "two.pdf", 2);
            using (var worker = new Worker())
                Assert.Equal("<okpdfto|-6|" + pdf + "|all(.png)>", worker.Ask("<pdfto|0|1|" + pdf + "*" + dir + "|||(.png)>"));
            Assert.True(File.Exists(dir + "two_1.png"));
            using (var image = new Bitmap(dir + "two_2.png"))
                Assert.True(image.Width > 0);
        }

        [Fact]
        public void ImageToPdf_MakesAOnePagePdf()
        {
            string png = dir + "picture.png";
            using (var bmp = new Bitmap(40, 30))
                bmp.Save(png);
            using (var worker = new Worker())
                Assert.Equal("<oktopdf|0|" + png + "|" + dir + "picture.pdf>", worker.Ask("<topdf|0|1|" + png + "*" + dir + "|||.png>"));
            Assert.Equal(1, PageCount(dir + "picture.pdf"));
        }

        [Fact]
        public void JpegImageToPdf_IsAnswered()
        {
            string jpeg = dir + "photo.jpeg";
            using (var bmp = new Bitmap(40, 30))
                bmp.Save(jpeg, System.Drawing.Imaging.ImageFormat.Jpeg);
            using (var worker = new Worker())
                Assert.Equal("<oktopdf|0|" + jpeg + "|" + dir + "photo.pdf>", worker.Ask("<topdf|0|1|" + jpeg + "*" + dir + "|||.jpeg>"));
            Assert.Equal(1, PageCount(dir + "photo.pdf"));
        }

        [Fact]
        public void Failures_AreAnsweredWithTheirCodes()
        {
            string pdf = MakePdf(dir, "one.pdf", 1);
            string locked = dir + "locked.pdf";
            using (var doc = PdfReader.Open(pdf, PdfDocumentOpenMode.Modify))
            {
                doc.SecuritySettings.UserPassword = "user";
                doc.SecuritySettings.OwnerPassword = "owner";
                doc.Save(locked);
            }
            using (var worker = new Worker())
                Assert.Equal("<okoperto|-4|" + pdf + "|>", worker.Ask("<operto|0|1|" + pdf + "*" + dir + "|2||split>"));
            using (var worker = new Worker())
                Assert.Equal("<okoperto|-3|" + locked + "|>", worker.Ask("<operto|0|1|" + locked + "*" + dir + "||wrong|decrypt>"));
            using (var worker = new Worker())
                Assert.Equal("<okoperto|0|" + locked + "|" + dir + "locked_decrypt.pdf>", worker.Ask("<operto|0|1|" + locked + "*" + dir + "||user|decrypt>"));
            Assert.Equal(1, PageCount(dir + "locked_decrypt.pdf"));
        }
    }
}
