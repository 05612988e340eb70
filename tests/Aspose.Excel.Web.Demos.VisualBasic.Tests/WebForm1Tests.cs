using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using WebFormsHost;
using Xunit;

namespace Aspose.Excel.Web.Demos.VisualBasic.Tests
{
    /// <summary>The demo site copied into a temp folder and run by the web host stand-in.</summary>
    public class SiteFixture : IDisposable
    {
        public readonly string Root = Path.Combine(Path.GetTempPath(), "excelweb-" + Guid.NewGuid().ToString("N"));
        public readonly RequestHandler Handler;

        public SiteFixture()
        {
            string here = AppDomain.CurrentDomain.BaseDirectory;
            Directory.CreateDirectory(Path.Combine(Root, "bin"));
            foreach (string file in Directory.GetFiles(Path.Combine(here, "site"))) File.Copy(file, Path.Combine(Root, Path.GetFileName(file)));
            foreach (string file in Directory.GetFiles(here).Where(f => f.EndsWith(".dll") || f.EndsWith(".exe"))) File.Copy(file, Path.Combine(Root, "bin", Path.GetFileName(file)));
            Directory.CreateDirectory(Path.Combine(Root, "File"));
            HSSFWorkbook book = new HSSFWorkbook();
            IRow row = book.CreateSheet("Stock").CreateRow(0);
            row.CreateCell(0).SetCellValue("Chai");
            row.CreateCell(1).SetCellValue(18.5);
            using (FileStream stream = File.Create(Path.Combine(Root, "File", "List.xls"))) book.Write(stream);
            Handler = Server.Load(Root);
        }

        public void Dispose()
        {
            Directory.Delete(Root, true);
        }
    }

    public class WebForm1Tests : IClassFixture<SiteFixture>
    {
        private readonly SiteFixture _site;

        public WebForm1Tests(SiteFixture site)
        {
            _site = site;
        }

        private ResponseData Send(string method, Dictionary<string, string> form)
        {
            byte[] body = form == null ? new byte[0] : Encoding.UTF8.GetBytes(string.Join("&", form.Select(f => HttpUtility.UrlEncode(f.Key) + "=" + HttpUtility.UrlEncode(f.Value))));
            RequestData request = new RequestData
            {
                Method = method,
                Path = "/WebForm1.aspx",
                Query = string.Empty,
                HeaderNames = form == null ? new string[0] : new[] { "Content-Type", "Content-Length" },
                HeaderValues = form == null ? new string[0] : new[] { "application/x-www-form-urlencoded", body.Length.ToString() },
                Body = body
            };
            ResponseData response = _site.Handler.Process(request);
            Assert.True(response.Status == 200, Encoding.UTF8.GetString(response.Body));
            return response;
        }

        private static string Html(ResponseData response)
        {
            return Encoding.UTF8.GetString(response.Body);
        }

        /// <summary>Posts the page back as the browser does: hidden fields, the list's value, plus the given fields.</summary>
        private ResponseData PostBack(string page, params string[] fields)
        {
            Dictionary<string, string> form = Regex.Matches(page, "<input type=\"hidden\" name=\"(__\\w+)\" id=\"\\w+\" value=\"([^\"]*)\"")
                .Cast<Match>().ToDictionary(m => m.Groups[1].Value, m => HttpUtility.HtmlDecode(m.Groups[2].Value));
            Match selected = Regex.Match(page, "<option selected=\"selected\" value=\"(\\w+)\"");
            form["DropDownList1"] = selected.Success ? selected.Groups[1].Value : "Standard";
            if (page.Contains("name=\"CheckBox1\" checked")) form["CheckBox1"] = "on";
            for (int i = 0; i < fields.Length; i += 2) form[fields[i]] = fields[i + 1];
            return Send("POST", form);
        }

        private string OrderForm()
        {
            return Html(PostBack(Html(Send("GET", null)), "Button3", "Order form"));
        }

        [Fact]
        public void OrderFormIsBuiltAndSavedAsXls()
        {
            string page = OrderForm();
            Assert.Contains("font-weight:bold;color:Blue;background-color:Yellow;text-align:center\">Order ID</td>", page);
            Assert.Contains(">Margaret Peacock</td>", page);

            string[] temp = Directory.GetFiles(Path.GetTempPath(), "*.xls");
            ResponseData saved = PostBack(page, "__EVENTTARGET", "ExcelWeb1", "__EVENTARGUMENT", "save");
            // The temporary workbook is deleted once it has been sent.
            Assert.Equal(temp, Directory.GetFiles(Path.GetTempPath(), "*.xls"));

            int type = saved.HeaderNames.FindIndex(h => h.Equals("Content-Type", StringComparison.OrdinalIgnoreCase));
            Assert.StartsWith("application/vnd.ms-excel", saved.HeaderValues[type]);
            Assert.Contains(saved.HeaderValues, v => v.Contains("filename=book1.xls"));
            ISheet sheet = new HSSFWorkbook(new MemoryStream(saved.Body)).GetSheetAt(0);
            Assert.Equal("Order ID", sheet.GetRow(0).GetCell(0).StringCellValue);
            Assert.True(sheet.GetRow(0).GetCell(0).CellStyle.GetFont(sheet.Workbook).IsBold);
            Assert.Equal("Margaret Peacock", sheet.GetRow(2).GetCell(2).StringCellValue);
        }

        [Fact]
        public void ListFileIsImportedIntoTheGrid()
        {
            string page = Html(PostBack(Html(Send("GET", null)), "Button1", "Import List.xls"));
            Assert.Contains("<b>Stock</b>", page);
            Assert.Contains(">Chai</td>", page);
            Assert.Contains(">18.5</td>", page);
        }

        [Fact]
        public void StyleListChangesThePresetStyle()
        {
            string page = OrderForm();
            page = Html(PostBack(page, "DropDownList1", "Colorful1", "__EVENTTARGET", "DropDownList1"));
            Assert.Contains("excelweb-Colorful1", page);
        }

        [Fact]
        public void EditModeTakesTypedCellTextsIntoTheSheet()
        {
            string page = OrderForm();
            page = Html(PostBack(page, "CheckBox1", "on", "__EVENTTARGET", "CheckBox1"));
            Assert.Contains("name=\"ExcelWeb1$c1_1\" value=\"RATTC\"", page);

            page = Html(PostBack(page, "ExcelWeb1$c1_1", "ALFKI", "__EVENTTARGET", "CheckBox1", "CheckBox1", "on"));
            Assert.Contains("value=\"ALFKI\"", page);
        }
    }
}
