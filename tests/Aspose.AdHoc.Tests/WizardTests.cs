using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using WebFormsHost;
using Xunit;

namespace Aspose.AdHoc.Tests
{
    /// <summary>The host page (stubs/AdHocHost) copied into a temp folder and run by the web host stand-in.</summary>
    public class SiteFixture : IDisposable
    {
        public readonly string Root = Path.Combine(Path.GetTempPath(), "adhoc-" + Guid.NewGuid().ToString("N"));
        public readonly RequestHandler Handler;

        public SiteFixture()
        {
            string here = AppDomain.CurrentDomain.BaseDirectory;
            Directory.CreateDirectory(Path.Combine(Root, "bin"));
            foreach (string file in Directory.GetFiles(Path.Combine(here, "site"))) File.Copy(file, Path.Combine(Root, Path.GetFileName(file)));
            foreach (string file in Directory.GetFiles(here).Where(f => f.EndsWith(".dll") || f.EndsWith(".exe"))) File.Copy(file, Path.Combine(Root, "bin", Path.GetFileName(file)));
            Handler = Server.Load(Root);
        }

        public void Dispose()
        {
            Directory.Delete(Root, true);
        }
    }

    /// <summary>A browser session: keeps the session cookie and posts the page back with its hidden fields.</summary>
    internal class Browser
    {
        private readonly RequestHandler _handler;
        private string _cookie;
        public string Page;

        public Browser(RequestHandler handler, string query = "")
        {
            _handler = handler;
            Send("GET", null, query);
        }

        private void Send(string method, Dictionary<string, string> form, string query = "")
        {
            byte[] body = form == null ? new byte[0] : Encoding.UTF8.GetBytes(string.Join("&", form.Select(f => HttpUtility.UrlEncode(f.Key) + "=" + HttpUtility.UrlEncode(f.Value))));
            List<string> names = new List<string>(), values = new List<string>();
            if (form != null) { names.Add("Content-Type"); values.Add("application/x-www-form-urlencoded"); names.Add("Content-Length"); values.Add(body.Length.ToString()); }
            if (_cookie != null) { names.Add("Cookie"); values.Add(_cookie); }
            ResponseData response = _handler.Process(new RequestData { Method = method, Path = "/Default.aspx", Query = query, HeaderNames = names.ToArray(), HeaderValues = values.ToArray(), Body = body });
            Page = Encoding.UTF8.GetString(response.Body);
            Assert.True(response.Status == 200, Page);
            int set = response.HeaderNames.FindIndex(h => h.Equals("Set-Cookie", StringComparison.OrdinalIgnoreCase));
            if (set >= 0) _cookie = response.HeaderValues[set].Split(';')[0];
        }

        public void Post(params string[] fields)
        {
            Dictionary<string, string> form = Regex.Matches(Page, "<input type=\"hidden\" name=\"(__\\w+)\" id=\"\\w+\" value=\"([^\"]*)\"")
                .Cast<Match>().ToDictionary(m => m.Groups[1].Value, m => HttpUtility.HtmlDecode(m.Groups[2].Value));
            for (int i = 0; i < fields.Length; i += 2) form[fields[i]] = fields[i + 1];
            Send("POST", form);
        }

        public string[] Options(string list)
        {
            Match select = Regex.Match(Page, "<select name=\"AdHoc1\\$" + list + "\".*?</select>", RegexOptions.Singleline);
            return Regex.Matches(select.Value, "<option[^>]*value=\"([^\"]*)\"").Cast<Match>().Select(m => m.Groups[1].Value).ToArray();
        }
    }

    public class WizardTests : IClassFixture<SiteFixture>
    {
        private readonly SiteFixture _site;

        public WizardTests(SiteFixture site)
        {
            _site = site;
        }

        [Fact]
        public void FieldsAndARuleGiveTheFilteredSqlAndRows()
        {
            Browser browser = new Browser(_site.Handler);
            Assert.Equal(new[] { "000^Amount^Amount^N^1", "001^Customer^Customer^S^1", "002^OrderID^OrderID^N^1" }, browser.Options("lstAHs1"));

            browser.Post("AdHoc1$lstAHs1", "001^Customer^Customer^S^1", "AdHoc1$cmdAHs1", "Add Field");
            Assert.Equal(new[] { "001^Customer^Customer^S^1" }, browser.Options("lstAHs2"));
            browser.Post("AdHoc1$cmdNav2", "Next");
            browser.Post("AdHoc1$lstAHw1", "000^Amount^Amount^N^1", "AdHoc1$cmdAHwgreater", "Is greater than...");
            browser.Post("AdHoc1$lstAHw1", "000^Amount^Amount^N^1", "AdHoc1$txtAHw1", "500", "AdHoc1$optAHw1", "0", "AdHoc1$cmdAHw11", "Add Rule");
            Assert.Contains("2 matches", browser.Page);
            browser.Post("AdHoc1$cmdNav2", "Next");
            browser.Post("AdHoc1$cmdNav2", "Finish");

            Assert.Contains("<span id=\"Sql\">SELECT [Customer] FROM [Orders] WHERE (([Amount] &gt; 500))</span>", browser.Page);
            Assert.Contains("<span id=\"Readable\">(Amount is greater than 500)</span>", browser.Page);
            Assert.Contains("<td>RATTC</td>", browser.Page);
            Assert.Contains("<td>BONAP</td>", browser.Page);
            Assert.DoesNotContain("<td>RICSU</td>", browser.Page);
        }

        [Fact]
        public void ASavedStatementLoadsIntoTheWizard()
        {
            Browser browser = new Browser(_site.Handler, "sql=" + HttpUtility.UrlEncode("SELECT [Customer], [Amount] FROM [Orders] WHERE (([Amount] > 450))"));
            Assert.Contains("<span id=\"Sql\"></span>", browser.Page);
            browser.Post("AdHoc1$cmdNav2", "Next");
            browser.Post("AdHoc1$cmdNav2", "Next");
            browser.Post("AdHoc1$cmdNav2", "Finish");
            Assert.Contains("<span id=\"Sql\">SELECT [Customer], [Amount] FROM [Orders] WHERE (([Amount] &gt; 450))</span>", browser.Page);
            Assert.Contains("<td>RICSU</td>", browser.Page);
            Assert.DoesNotContain("<td>SIMOB</td>", browser.Page);

            foreach (string unknown in new[] { "SELECT [Customer], [Region] FROM [Orders]", "SELECT [Customer] FROM [Orders] ORDER BY [Region]" })
                Assert.Contains("<span id=\"Sql\">ParseSQLStatement: Field(Region) not found in current data.</span>", new Browser(_site.Handler, "sql=" + HttpUtility.UrlEncode(unknown)).Page);
            Assert.Contains("<span id=\"Sql\">ParseSQLStatement: Field not found in current data.</span>", new Browser(_site.Handler, "sql=" + HttpUtility.UrlEncode("SELECT [Customer] FROM [Orders] WHERE (([Region] = 'X'))")).Page);

            browser = new Browser(_site.Handler, "sql=" + HttpUtility.UrlEncode("SELECT [Customer] FROM Orders"));
            browser.Post("AdHoc1$cmdNav2", "Next");
            browser.Post("AdHoc1$cmdNav2", "Next");
            browser.Post("AdHoc1$cmdNav2", "Finish");
            Assert.Contains("<span id=\"Sql\">SELECT [Customer] FROM [Orders]</span>", browser.Page);
        }

        [Fact]
        public void NextWithoutFieldsAndRuleWithoutOperatorOnlyWarn()
        {
            Browser browser = new Browser(_site.Handler);
            browser.Post("AdHoc1$cmdNav2", "Next");
            Assert.Contains("alert('At least one field must be selected.')", browser.Page);
            Assert.Contains("name=\"AdHoc1$lstAHs1\"", browser.Page);

            browser.Post("AdHoc1$cmdAHs2", "Add All Fields");
            browser.Post("AdHoc1$cmdNav2", "Next");
            Assert.Contains("name=\"AdHoc1$cmdAHw12\" value=\"Clear / Restart\"", browser.Page);
            browser.Post("AdHoc1$cmdAHw11", "Add Rule");
            Assert.Contains("alert('The rule is incomplete.')", browser.Page);
        }

        [Fact]
        public void WithoutALicenceTheWizardRunsInEvaluationMode()
        {
            Browser browser = new Browser(_site.Handler);
            Assert.Contains("name=\"AdHoc1$cmdLicense\"", browser.Page);
            browser.Post("AdHoc1$cmdAHs2", "Add All Fields", "AdHoc1$cmdNav2", "Next");
            Assert.Contains("alert('Aspose.Report.AdHoc Evaluation Verson')", browser.Page);
            Exception refused = Assert.ThrowsAny<Exception>(() => new Aspose.AdHoc.License().SetLicense(new MemoryStream(Encoding.UTF8.GetBytes("<License><Data><SerialNumber>1</SerialNumber></Data><Signature>AAAA</Signature></License>"))));
            Assert.Equal("The signature is invalid.", refused.Message);
        }
    }
}
