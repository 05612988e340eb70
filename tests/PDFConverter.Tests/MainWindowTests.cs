using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using PdfSharp.Pdf.IO;
using Xunit;

// WinForms windows and the program's registry key are shared: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PDFConverter.Tests
{
    /// <summary>
    /// Jobs of the converter window, run as a user runs them: the file list and options are filled
    /// in and the job's button is pressed. Usage events go to a local listener.
    /// </summary>
    public class MainWindowTests : IDisposable
    {
        private static readonly TcpListener Analytics = StartAnalytics();
        private readonly string dir = Path.Combine(Path.GetTempPath(), "pdfconverter-window-" + Guid.NewGuid().ToString("N"));
        private readonly PDFConverter window;

        public MainWindowTests()
        {
            Directory.CreateDirectory(dir);
            Registry.LocalMachine.DeleteSubKeyTree(PDFConverter.SOFTWARE_REGISTER_KEY, false);
            window = new PDFConverter();
        }

        public void Dispose()
        {
            window.Dispose();
            Registry.LocalMachine.DeleteSubKeyTree(PDFConverter.SOFTWARE_REGISTER_KEY, false);
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// A local listener for the window's usage events; the window's analytics address (the
        /// AnalyticsUrl setting of PDFConverter.exe.config when the program runs) is pointed at it.
        /// </summary>
        private static TcpListener StartAnalytics()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            new Thread(() =>
            {
                while (true)
                {
                    using (var client = listener.AcceptTcpClient())
                    {
                        var stream = client.GetStream();
                        var reader = new StreamReader(stream);
                        while (!string.IsNullOrEmpty(reader.ReadLine())) { }
                        byte[] reply = Encoding.ASCII.GetBytes("HTTP/1.1 204 No Content\r\nContent-Length: 0\r\nConnection: close\r\n\r\n");
                        stream.Write(reply, 0, reply.Length);
                    }
                }
            }) { IsBackground = true }.Start();
            typeof(PDFConverter).Assembly.GetType("PDFConverter.Analytics")
                .GetField("m_url", BindingFlags.NonPublic | BindingFlags.Static)
                .SetValue(null, "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/matomo.php");
            return listener;
        }

        private T Control<T>(string name)
        {
            return (T)typeof(PDFConverter).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(window);
        }

        private void Press(string handler)
        {
            typeof(PDFConverter).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(window, new object[] { null, EventArgs.Empty });
        }

        private static ListViewItem Row(string file)
        {
            var row = new ListViewItem(file);
            row.SubItems.Add("待处理");
            return row;
        }

        private static bool WaitFor(Func<bool> done)
        {
            var clock = Stopwatch.StartNew();
            while (!done())
            {
                if (clock.Elapsed > TimeSpan.FromSeconds(60))
                    return false;
                Thread.Sleep(100);
            }
            return true;
        }

        [Fact]
        public void Encrypt_SetsTheOpenPassword()
        {
            var row = Row(WorkerTests.MakePdf(dir, "plain.pdf", 1));
            Control<ListView>("encrypt_files_list_view").Items.Add(row);
            Control<TextBox>("encrypt_output_folder_input").Text = Path.Combine(dir, "out");
            Control<CheckBox>("encrypt_open_password_checkbox").Checked = true;
            Control<TextBox>("encrypt_open_password_textbox").Text = "open";
            Control<CheckBox>("encypt_author_password_checkbox").Checked = true;
            Control<TextBox>("encrypt_author_password_textbox").Text = "owner";

            Press("encrypt_handle_btn_Click");

            Assert.True(WaitFor(() => row.SubItems[1].Text == "成功" || row.SubItems[1].Text == "失败"));
            Assert.Equal("成功", row.SubItems[1].Text);
            string encrypted = Path.Combine(dir, "out", "plain.pdf");
            Assert.ThrowsAny<Exception>(() => PdfReader.Open(encrypted, PdfDocumentOpenMode.Import).Dispose());
            using (var doc = PdfReader.Open(encrypted, "open", PdfDocumentOpenMode.Import))
                Assert.Equal(1, doc.PageCount);
        }

        [Fact]
        public void PdfToImages_WritesOneJpegPerPage()
        {
            var row = Row(WorkerTests.MakePdf(dir, "pages.pdf", 2));
            Control<ListView>("pdftoimg_files_list_view").Items.Add(row);
            Control<RadioButton>("pdftoimg_other_folder_radio").Checked = true;
            Control<CheckBox>("pdftoimg_retain_struct_checkbox").Checked = false;
            Control<CheckBox>("pdftoimg_filename_folder_checkbox").Checked = true;
            Control<TextBox>("pdftoimg_output_input").Text = Path.Combine(dir, "img");

            Press("pdftoimg_handle_btn_Click");

            Assert.True(WaitFor(() => row.SubItems[1].Text == "成功" || row.SubItems[1].Text == "失败"));
            Assert.Equal("成功", row.SubItems[1].Text);
            string folder = Path.Combine(dir, "img", "pages");
            Assert.True(File.Exists(Path.Combine(folder, "1.jpg")));
            Assert.True(File.Exists(Path.Combine(folder, "2.jpg")));
        }
    }
}
