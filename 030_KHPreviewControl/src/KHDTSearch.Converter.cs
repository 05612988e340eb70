using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using DocumentFormat.OpenXml.Packaging;

namespace KHDTSearch
{
    /// <summary>
    /// The KH document-to-HTML converter the previews call. Execute reads the text of InputFile
    /// (plain text, HTML, RTF, Word/Excel/PowerPoint OpenXML through DocumentFormat.OpenXml) and
    /// writes it as an HTML page to OutputFile, or to OutputString when OutputToString is set.
    /// Failures are counted in ErrorCount and described in Errors as "code message" lines:
    /// 1 the file cannot be read, 2 the file type cannot be converted, 3 the text is longer than
    /// MaxSize characters, 4 the conversion took longer than TimeoutSeconds.
    /// Hits (hit positions from a search) is not used by the callers, which pass "".
    /// </summary>
    public class Converter : IDisposable
    {
        public enum OutputFormatEnum
        {
            Format_HTML_KH = 226
        }

        private readonly List<string> moErrors = new List<string>();

        public bool LogProcess { get; set; }
        public string BeforeHit { get; set; } = string.Empty;
        public string AfterHit { get; set; } = string.Empty;
        public string InputFile { get; set; }
        public string InputFields { get; set; } = string.Empty;
        public string Hits { get; set; } = string.Empty;
        public string AlphabetLocation { get; set; } = string.Empty;
        public bool OutputToString { get; set; }
        public string OutputFile { get; set; }
        public string OutputString { get; private set; } = string.Empty;
        public OutputFormatEnum OutputFormat { get; set; } = OutputFormatEnum.Format_HTML_KH;
        public int TimeoutSeconds { get; set; }
        public int MaxSize { get; set; }

        public int ErrorCount
        {
            get { return moErrors.Count; }
        }

        public string Errors
        {
            get { return string.Join("\r\n", moErrors); }
        }

        public void Execute()
        {
            moErrors.Clear();
            Stopwatch oWatch = Stopwatch.StartNew();
            string sHtml;
            try
            {
                sHtml = ToHtml(InputFile);
            }
            catch (NotSupportedException ex)
            {
                AddError(2, ex.Message);
                return;
            }
            catch (Exception ex)
            {
                AddError(1, "The file cannot be read: " + ex.Message);
                return;
            }
            if (TimeoutSeconds > 0 && oWatch.Elapsed.TotalSeconds > TimeoutSeconds)
            {
                AddError(4, "The conversion took longer than " + TimeoutSeconds + " seconds.");
                return;
            }
            if (MaxSize > 0 && sHtml.Length > MaxSize)
            {
                AddError(3, "The text is longer than " + MaxSize + " characters.");
                return;
            }
            if (OutputToString)
                OutputString = sHtml;
            else
                File.WriteAllText(OutputFile, sHtml, Encoding.UTF8);
            if (LogProcess)
                Trace.WriteLine("KHDTSearch: " + InputFile + " -> " + (OutputToString ? "string" : OutputFile) + " in " + oWatch.ElapsedMilliseconds + " ms");
        }

        public void Dispose()
        {
        }

        private void AddError(int nCode, string sMessage)
        {
            moErrors.Add(nCode + " " + sMessage);
            if (LogProcess)
                Trace.WriteLine("KHDTSearch: " + InputFile + ": " + nCode + " " + sMessage);
        }

        private static string ToHtml(string sFile)
        {
            string sExtension = Path.GetExtension(sFile).TrimStart('.').ToUpperInvariant();
            switch (sExtension)
            {
                case "HTM":
                case "HTML":
                    return File.ReadAllText(sFile);
                case "TXT":
                case "CSV":
                case "LOG":
                case "XML":
                    return Page(File.ReadAllText(sFile).Replace("\r\n", "\n").Split('\n'));
                case "RTF":
                    return Page(RtfText(File.ReadAllText(sFile, Encoding.Default)));
                case "DOCX":
                case "DOCM":
                case "DOTX":
                    using (var oDoc = WordprocessingDocument.Open(sFile, false))
                        return Page(oDoc.MainDocumentPart.Document.Body.Descendants<DocumentFormat.OpenXml.Wordprocessing.Paragraph>().Select(p => p.InnerText));
                case "XLSX":
                case "XLSM":
                    using (var oBook = SpreadsheetDocument.Open(sFile, false))
                        return Page(SheetLines(oBook));
                case "PPTX":
                    using (var oShow = PresentationDocument.Open(sFile, false))
                        return Page(oShow.PresentationPart.SlideParts.SelectMany(s => s.Slide.Descendants<DocumentFormat.OpenXml.Drawing.Paragraph>().Select(p => p.InnerText)));
                default:
                    throw new NotSupportedException("Files of type " + sExtension + " cannot be converted.");
            }
        }

        private static IEnumerable<string> SheetLines(SpreadsheetDocument oBook)
        {
            var aShared = oBook.WorkbookPart.SharedStringTablePart?.SharedStringTable.Elements<DocumentFormat.OpenXml.Spreadsheet.SharedStringItem>().Select(s => s.InnerText).ToArray() ?? new string[0];
            foreach (WorksheetPart oSheet in oBook.WorkbookPart.WorksheetParts)
            {
                foreach (var oRow in oSheet.Worksheet.Descendants<DocumentFormat.OpenXml.Spreadsheet.Row>())
                {
                    var aCells = oRow.Elements<DocumentFormat.OpenXml.Spreadsheet.Cell>().Select(c =>
                    {
                        string sValue = c.CellValue?.Text ?? c.InnerText;
                        int nIndex;
                        if (c.DataType != null && c.DataType.Value == DocumentFormat.OpenXml.Spreadsheet.CellValues.SharedString && int.TryParse(sValue, out nIndex) && nIndex < aShared.Length)
                            return aShared[nIndex];
                        return sValue;
                    });
                    yield return string.Join("\t", aCells);
                }
            }
        }

        /// <summary>The text of an RTF file: groups of destinations are dropped, control words removed.</summary>
        private static IEnumerable<string> RtfText(string sRtf)
        {
            string sText = Regex.Replace(sRtf, @"\{\\\*[^{}]*\}|\{\\(fonttbl|colortbl|stylesheet|info)[^{}]*(\{[^{}]*\}[^{}]*)*\}", "");
            sText = Regex.Replace(sText, @"\\par[d]?\b ?", "\n");
            sText = Regex.Replace(sText, @"\\'([0-9a-fA-F]{2})", m => ((char)Convert.ToInt32(m.Groups[1].Value, 16)).ToString());
            sText = Regex.Replace(sText, @"\\[a-zA-Z]+-?\d* ?|[{}]", "");
            return sText.Replace("\r", "").Split('\n');
        }

        private static string Page(IEnumerable<string> oLines)
        {
            var oHtml = new StringBuilder();
            oHtml.Append("<!DOCTYPE html>\r\n<html>\r\n<head><meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\"></head>\r\n<body>\r\n");
            foreach (string sLine in oLines)
                oHtml.Append("<p>").Append(WebUtility.HtmlEncode(sLine)).Append("</p>\r\n");
            oHtml.Append("</body>\r\n</html>\r\n");
            return oHtml.ToString();
        }
    }
}
