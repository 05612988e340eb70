using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using Xunit;

namespace PDFConverter.Tests
{
    /// <summary>
    /// Jobs of the converter window, run as a user runs them: the file list and options are filled
    /// in and the job's button is pressed. Usage events go to a local listener (App.config).
    /// </summary>
    public class MainWindowTests : IDisposable
    {
        private static readonly HttpListener Analytics = StartAnalytics();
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

        private static HttpListener StartAnalytics()
        {
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:18089/");
            listener.Start();
            new Thread(() =>
            {
                while (true)
                {
                    var context = listener.GetContext();
                    context.Response.StatusCode = 204;
                    context.Response.Close();
                }
            }) { IsBackground = true }.Start();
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

        /// <summary>Closes the message boxes the job's thread shows when it ends.</summary>
        private void CloseMessageBoxes()
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                if (form != window && form.GetType().Name.Contains("MessageBox") && form.IsHandleCreated)
                    form.BeginInvoke(new Action(form.Close));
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

        private static int PageCount(string pdf)
        {
            using (var doc = PdfReader.Open(pdf, PdfDocumentOpenMode.Import))
                return doc.PageCount;
        }

        [Fact]
        public void Merge_JoinsTheListedPdfsInOrder()
        {
            var list = Control<ListView>("pdfmerge_files_list_view");
            list.Items.Add(Row(MakePdf("a.pdf", 2)));
            list.Items.Add(Row(MakePdf("b.pdf", 3)));
            string merged = Path.Combine(dir, "merged.pdf");
            Control<TextBox>("pdfmerge_output_input").Text = merged;

            Press("pdfmerge_handle_btn_Click");

            Assert.True(WaitFor(() => File.Exists(merged) && new FileInfo(merged).Length > 0));
            Thread.Sleep(500);
            CloseMessageBoxes();
            Assert.Equal(5, PageCount(merged));
        }

        [Fact]
        public void Encrypt_SetsTheOpenPassword()
        {
            var row = Row(MakePdf("plain.pdf", 1));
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
            var row = Row(MakePdf("pages.pdf", 2));
            Control<ListView>("pdftoimg_files_list_view").Items.Add(row);

            Press("pdftoimg_handle_btn_Click");

            Assert.True(WaitFor(() => row.SubItems[1].Text == "成功" || row.SubItems[1].Text == "失败"));
            Assert.Equal("成功", row.SubItems[1].Text);
            string folder = Control<CheckBox>("pdftoimg_filename_folder_checkbox").Checked ? Path.Combine(dir, "pages") : dir;
            Assert.True(File.Exists(Path.Combine(folder, "1.jpg")));
            Assert.True(File.Exists(Path.Combine(folder, "2.jpg")));
        }
    }
}
