// Stand-in for the PDF library "DraneZo": load and save options. Conversions are handed on to
// other programs: LibreOffice headless (other formats to PDF, PDF to Word/PowerPoint), poppler's
// pdftohtml (PDF to HTML), pdftotext + DocumentFormat.OpenXml (PDF text to a workbook).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;

namespace DraneZo
{
    public abstract class LoadOptions
    {
        internal abstract string Extension { get; }

        /// <summary>The source converted to PDF by LibreOffice headless.</summary>
        internal virtual byte[] ToPdf(byte[] source, string fileName)
        {
            string dir = Engine.NewTempDir();
            try
            {
                string ext = fileName != null && Path.GetExtension(fileName).Length > 1 ? Path.GetExtension(fileName) : Extension;
                string input = Path.Combine(dir, "input" + ext);
                File.WriteAllBytes(input, source);
                var r = Engine.Run(Engine.Soffice(), new[] { "-env:UserInstallation=file://" + Path.Combine(dir, "profile"), "--headless", "--convert-to", "pdf", "--outdir", dir, input }, dir);
                string output = Path.Combine(dir, "input.pdf");
                if (!File.Exists(output))
                    throw new PdfException("This file could not be converted to PDF (" + GetType().Name + "): " + r.Item3.Trim());
                return File.ReadAllBytes(output);
            }
            finally { Engine.DeleteDir(dir); }
        }
    }

    public sealed class PdfLoadOptions : LoadOptions
    {
        internal override string Extension => ".pdf";
        internal override byte[] ToPdf(byte[] source, string fileName) => source;
    }

    public sealed class HtmlLoadOptions : LoadOptions
    {
        public HtmlLoadOptions() { }
        public HtmlLoadOptions(string basePath) { BasePath = basePath; }
        public string BasePath { get; set; }
        internal override string Extension => ".html";
    }

    public sealed class MhtLoadOptions : LoadOptions { internal override string Extension => ".mht"; }
    public sealed class EpubLoadOptions : LoadOptions { internal override string Extension => ".epub"; }
    public sealed class SvgLoadOptions : LoadOptions { internal override string Extension => ".svg"; }
    public sealed class XpsLoadOptions : LoadOptions { internal override string Extension => ".xps"; }
    public sealed class CgmLoadOptions : LoadOptions { internal override string Extension => ".cgm"; }
    public sealed class PclLoadOptions : LoadOptions { internal override string Extension => ".pcl"; }
    public sealed class LatexLoadOptions : LoadOptions { internal override string Extension => ".tex"; }

    public abstract class SaveOptions
    {
        internal abstract void Write(Document doc, string fileName, Stream stream);

        internal static void Output(byte[] data, string fileName, Stream stream)
        {
            if (fileName != null) File.WriteAllBytes(fileName, data);
            else stream.Write(data, 0, data.Length);
        }

        internal static SaveOptions For(SaveFormat format)
        {
            switch (format)
            {
                case SaveFormat.Pdf: return new PdfSaveOptions();
                case SaveFormat.Doc: return new DocSaveOptions { Format = DocSaveOptions.DocFormat.Doc };
                case SaveFormat.DocX: return new DocSaveOptions { Format = DocSaveOptions.DocFormat.DocX };
                case SaveFormat.Html: return new HtmlSaveOptions();
                case SaveFormat.Excel: return new ExcelSaveOptions();
                case SaveFormat.Pptx: return new PptxSaveOptions();
                default: throw new NotSupportedException("Saving as " + format + " is not supported by this stand-in");
            }
        }
    }

    public sealed class PdfSaveOptions : SaveOptions
    {
        internal override void Write(Document doc, string fileName, Stream stream) => Output(doc.SaveBytes(true), fileName, stream);
    }

    /// <summary>PDF to Word through LibreOffice's PDF import.</summary>
    public sealed class DocSaveOptions : SaveOptions
    {
        public enum DocFormat { Doc = 0, DocX = 1, Docx = 1 }
        public enum RecognitionMode { Textbox, Flow, EnhancedFlow }

        public DocFormat Format { get; set; } = DocFormat.Doc;
        public RecognitionMode Mode { get; set; }
        public bool RecognizeBullets { get; set; }
        public bool AddReturnToLineEnd { get; set; }
        public bool TryMergeAdjacentSameBackgroundImages { get; set; }
        public int ImageResolutionX { get; set; }
        public int ImageResolutionY { get; set; }
        public float RelativeHorizontalProximity { get; set; }

        internal override void Write(Document doc, string fileName, Stream stream)
        {
            string target = Format == DocFormat.DocX ? "docx:MS Word 2007 XML" : "doc:MS Word 97";
            Output(Engine.ConvertWithOffice(doc.SaveBytes(false), "writer_pdf_import", target), fileName, stream);
        }
    }

    /// <summary>PDF to PowerPoint through LibreOffice's PDF import.</summary>
    public sealed class PptxSaveOptions : SaveOptions
    {
        internal override void Write(Document doc, string fileName, Stream stream)
        {
            Output(Engine.ConvertWithOffice(doc.SaveBytes(false), "impress_pdf_import", "pptx:Impress MS PowerPoint 2007 XML"), fileName, stream);
        }
    }

    public enum HtmlDocumentType { Xhtml, Html5 }

    /// <summary>PDF to HTML with poppler's pdftohtml: one page file, its pictures and style.css in &lt;name&gt;_files beside it.</summary>
    public sealed class HtmlSaveOptions : SaveOptions
    {
        public bool FixedLayout { get; set; }
        public HtmlDocumentType DocumentType { get; set; }
        public bool SplitIntoPages { get; set; }

        internal override void Write(Document doc, string fileName, Stream stream)
        {
            string dir = Engine.NewTempDir();
            if (fileName != null && Path.DirectorySeparatorChar == '/')
                fileName = fileName.Replace('\\', '/'); // callers build Windows paths; pdftohtml takes them as names
            try
            {
                string pdf = doc.WriteTemp(dir);
                string outDir = fileName != null ? Path.GetDirectoryName(Path.GetFullPath(fileName)) : dir;
                string name = fileName != null ? Path.GetFileNameWithoutExtension(fileName) : "out";
                string files = Path.Combine(outDir, name + "_files");
                Directory.CreateDirectory(files);
                var args = new List<string> { "-s", "-noframes", "-q", "-enc", "UTF-8" };
                if (FixedLayout) args.Add("-c");
                args.Add(pdf);
                args.Add(Path.Combine(files, name));
                var r = Engine.Run("pdftohtml", args, dir);
                string produced = Path.Combine(files, name + ".html");
                if (!File.Exists(produced))
                    throw new PdfException("pdftohtml failed: " + r.Item3.Trim());
                var css = new System.Text.StringBuilder();
                string html = System.Text.RegularExpressions.Regex.Replace(File.ReadAllText(produced), @"<style type=""text/css"">\s*<!--(.*?)-->\s*</style>",
                    m => { css.AppendLine(m.Groups[1].Value); return ""; }, System.Text.RegularExpressions.RegexOptions.Singleline)
                    .Replace(" src=\"", " src=\"" + name + "_files/")
                    .Replace("</head>", "<link rel=\"stylesheet\" type=\"text/css\" href=\"" + name + "_files/style.css\"/>\n</head>");
                File.Delete(produced);
                Output(System.Text.Encoding.UTF8.GetBytes(html), fileName, stream);
                File.WriteAllText(Path.Combine(files, "style.css"), css.ToString()); // last: callers wait for it
            }
            finally { Engine.DeleteDir(dir); }
        }
    }

    /// <summary>PDF to a workbook: each text line of each page becomes a row (pdftotext reads the
    /// text; DocumentFormat.OpenXml writes the xlsx). Runs of 2+ spaces split cells.</summary>
    public sealed class ExcelSaveOptions : SaveOptions
    {
        public enum ExcelFormat { XMLSpreadSheet2003, XLSX, CSV, XLSM, ODS }

        public ExcelFormat Format { get; set; } = ExcelFormat.XLSX;
        public bool MinimizeTheNumberOfWorksheets { get; set; }
        public bool UniformWorksheets { get; set; }
        public bool InsertBlankColumnAtFirst { get; set; }

        internal override void Write(Document doc, string fileName, Stream stream)
        {
            var texts = doc.PageTexts();
            var sheets = new List<List<string[]>>();
            for (int i = 1; i <= doc.Pages.Count && i <= texts.Length; i++)
            {
                string text = texts[i - 1].TrimEnd('\n');
                var rows = text.Replace("\r\n", "\n").Split('\n')
                    .Select(l => System.Text.RegularExpressions.Regex.Split(l.Trim(), @"\s{2,}|\t")).ToList();
                if (MinimizeTheNumberOfWorksheets && sheets.Count > 0) sheets[0].AddRange(rows);
                else sheets.Add(rows);
            }
            var ms = new MemoryStream();
            using (var x = SpreadsheetDocument.Create(ms, SpreadsheetDocumentType.Workbook))
            {
                var wb = x.AddWorkbookPart();
                wb.Workbook = new Workbook();
                var list = wb.Workbook.AppendChild(new Sheets());
                uint id = 1;
                foreach (var rows in sheets)
                {
                    var wsPart = wb.AddNewPart<WorksheetPart>();
                    var data = new SheetData();
                    foreach (var cells in rows)
                    {
                        var row = new Row();
                        foreach (var c in cells)
                            row.Append(new Cell { DataType = CellValues.InlineString, InlineString = new InlineString(new DocumentFormat.OpenXml.Spreadsheet.Text(c)) });
                        data.Append(row);
                    }
                    wsPart.Worksheet = new Worksheet(data);
                    list.Append(new Sheet { Id = wb.GetIdOfPart(wsPart), SheetId = id, Name = "Sheet" + id });
                    id++;
                }
            }
            Output(ms.ToArray(), fileName, stream);
        }
    }
}
