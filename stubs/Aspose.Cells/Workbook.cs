// Stand-in for the spreadsheet library "Aspose.Cells": workbook, worksheets, cells and saving.
// Workbooks are held in NPOI (xls as HSSF, everything else as XSSF); formats NPOI cannot read are
// first turned into .xlsx by LibreOffice headless, and PDF output is made by LibreOffice.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using NPOI.XSSF.UserModel;
using OfficeStandIn;

namespace Aspose.Cells
{
    public enum SaveFormat
    {
        Auto = 0,
        Csv = 1,
        Xlsx = 6,
        Excel97To2003 = 5,
        TabDelimited = 11,
        Html = 12,
        Pdf = 13,
        Ods = 14,
    }

    public enum SheetType
    {
        Worksheet = 0,
        Chart = 1,
    }

    public enum PaperSizeType
    {
        PaperLetter = 1,
        PaperTabloid = 3,
        PaperLegal = 5,
        PaperExecutive = 7,
        PaperA3 = 8,
        PaperA4 = 9,
        PaperB4 = 12,
        PaperB5 = 13,
    }

    public enum PageOrientationType
    {
        Landscape = 0,
        Portrait = 1,
    }

    public enum ExceptionType
    {
        FileFormat = 0,
        IncorrectPassword = 1,
        InvalidData = 2,
    }

    public class CellsException : Exception
    {
        public CellsException(ExceptionType code, string message) : base(message)
        {
            Code = code;
        }

        public ExceptionType Code { get; private set; }
    }

    public class Workbook : IDisposable
    {
        internal IWorkbook Book;
        internal readonly WorksheetCollection Sheets;

        public Workbook()
        {
            Book = new XSSFWorkbook();
            Book.CreateSheet("Sheet1");
            Sheets = new WorksheetCollection(this);
        }

        public Workbook(string file)
        {
            if (!File.Exists(file)) throw new FileNotFoundException("The workbook file was not found.", file);
            Book = Read(File.ReadAllBytes(file), Path.GetExtension(file));
            Sheets = new WorksheetCollection(this);
        }

        public Workbook(Stream stream)
        {
            Book = Read(OfficeTools.ReadAll(stream), null);
            Sheets = new WorksheetCollection(this);
        }

        static IWorkbook Read(byte[] data, string ext)
        {
            try
            {
                return WorkbookFactory.Create(new MemoryStream(data));
            }
            catch (Exception e) when (IsEncrypted(e, data))
            {
                throw new CellsException(ExceptionType.IncorrectPassword, "The workbook is encrypted: a password is needed to open it.");
            }
            catch (Exception)
            {
                // Not a format NPOI reads (csv, ods, ...): LibreOffice turns it into .xlsx first.
                string dir = OfficeTools.NewTempDir();
                try
                {
                    string sniff = OfficeTools.SniffExtension(data, "ods");
                    string input = Path.Combine(dir, "book." + (string.IsNullOrEmpty(ext) ? (sniff == "txt" ? "csv" : sniff) : ext.TrimStart('.')));
                    File.WriteAllBytes(input, data);
                    string outDir = Path.Combine(dir, "out");
                    Directory.CreateDirectory(outDir);
                    string xlsx;
                    try
                    {
                        xlsx = OfficeTools.Convert(input, "xlsx:Calc MS Excel 2007 XML", outDir);
                    }
                    catch (InvalidOperationException ex)
                    {
                        throw new CellsException(ExceptionType.FileFormat, "The file cannot be read as a workbook. " + ex.Message);
                    }
                    return new XSSFWorkbook(new MemoryStream(File.ReadAllBytes(xlsx)));
                }
                finally
                {
                    OfficeTools.DeleteDir(dir);
                }
            }
        }

        static bool IsEncrypted(Exception e, byte[] data)
        {
            for (var x = e; x != null; x = x.InnerException)
                if (x is NPOI.EncryptedDocumentException || x.Message.IndexOf("encrypt", StringComparison.OrdinalIgnoreCase) >= 0 || x.Message.IndexOf("password", StringComparison.OrdinalIgnoreCase) >= 0)
                    return true;
            byte[] marker = System.Text.Encoding.Unicode.GetBytes("EncryptedPackage");
            for (int i = 0; i + marker.Length <= data.Length; i++)
            {
                int j = 0;
                while (j < marker.Length && data[i + j] == marker[j]) j++;
                if (j == marker.Length) return true;
            }
            return false;
        }

        public WorksheetCollection Worksheets
        {
            get { return Sheets; }
        }

        /// <summary>Makes this workbook a copy of another.</summary>
        public void Copy(Workbook source)
        {
            Book = source.Book is HSSFWorkbook
                ? (IWorkbook)new HSSFWorkbook(new MemoryStream(source.NativeBytes()))
                : new XSSFWorkbook(new MemoryStream(source.NativeBytes()));
            Sheets.Reload();
            for (int i = 0; i < source.Sheets.Count && i < Sheets.Count; i++)
                Sheets[i].PageSetup.CopyFrom(source.Sheets[i].PageSetup);
        }

        internal byte[] NativeBytes()
        {
            using (var ms = new MemoryStream())
            {
                Book.Write(ms, true);
                return ms.ToArray();
            }
        }

        internal string NativeExtension
        {
            get { return Book is HSSFWorkbook ? "xls" : "xlsx"; }
        }

        public void Dispose()
        {
            if (Book != null) Book.Close();
        }

        // ---- Saving ----

        public void Save(string fileName)
        {
            Save(fileName, FormatFromExtension(fileName));
        }

        public void Save(string fileName, SaveFormat saveFormat)
        {
            if (saveFormat == SaveFormat.Auto) saveFormat = FormatFromExtension(fileName);
            using (var fs = new FileStream(fileName, FileMode.Create, FileAccess.Write))
                Save(fs, saveFormat);
        }

        public void Save(Stream stream, SaveFormat saveFormat)
        {
            switch (saveFormat)
            {
                case SaveFormat.Pdf:
                    Save(stream, new PdfSaveOptions());
                    return;
                case SaveFormat.Csv:
                    Save(stream, new TxtSaveOptions { Separator = ',' });
                    return;
                case SaveFormat.TabDelimited:
                    Save(stream, new TxtSaveOptions { Separator = '\t' });
                    return;
            }
            byte[] bytes = Bytes(saveFormat);
            stream.Write(bytes, 0, bytes.Length);
        }

        public void Save(string fileName, SaveOptions saveOptions)
        {
            using (var fs = new FileStream(fileName, FileMode.Create, FileAccess.Write))
                Save(fs, saveOptions);
        }

        public void Save(Stream stream, SaveOptions saveOptions)
        {
            var pdf = saveOptions as PdfSaveOptions;
            if (pdf != null)
            {
                SavePdf(stream, pdf);
                return;
            }
            var txt = saveOptions as TxtSaveOptions;
            if (txt != null)
            {
                SaveText(stream, txt.Separator);
                return;
            }
            Save(stream, saveOptions.SaveFormat);
        }

        static SaveFormat FormatFromExtension(string fileName)
        {
            switch (Path.GetExtension(fileName).ToLowerInvariant())
            {
                case ".xls": case ".et": return SaveFormat.Excel97To2003;
                case ".pdf": return SaveFormat.Pdf;
                case ".csv": return SaveFormat.Csv;
                case ".txt": case ".tsv": return SaveFormat.TabDelimited;
                case ".htm": case ".html": return SaveFormat.Html;
                case ".ods": return SaveFormat.Ods;
                default: return SaveFormat.Xlsx;
            }
        }

        byte[] Bytes(SaveFormat f)
        {
            if (f == SaveFormat.Auto) f = Book is HSSFWorkbook ? SaveFormat.Excel97To2003 : SaveFormat.Xlsx;
            if (f == SaveFormat.Xlsx && Book is XSSFWorkbook) return NativeBytes();
            if (f == SaveFormat.Excel97To2003 && Book is HSSFWorkbook) return NativeBytes();
            string target;
            switch (f)
            {
                case SaveFormat.Xlsx: target = "xlsx:Calc MS Excel 2007 XML"; break;
                case SaveFormat.Excel97To2003: target = "xls:MS Excel 97"; break;
                case SaveFormat.Html: target = "html:HTML (StarCalc)"; break;
                case SaveFormat.Ods: target = "ods:calc8"; break;
                default: throw new NotSupportedException("Saving as " + f + " is not supported.");
            }
            return ConvertNative(NativeBytes(), NativeExtension, target);
        }

        internal static byte[] ConvertNative(byte[] data, string ext, string target)
        {
            string dir = OfficeTools.NewTempDir();
            try
            {
                string input = Path.Combine(dir, "book." + ext);
                File.WriteAllBytes(input, data);
                string outDir = Path.Combine(dir, "out");
                Directory.CreateDirectory(outDir);
                return File.ReadAllBytes(OfficeTools.Convert(input, target, outDir));
            }
            finally
            {
                OfficeTools.DeleteDir(dir);
            }
        }

        /// <summary>
        /// Writes the visible sheets (or the given ones) to a PDF with LibreOffice, fitting each sheet
        /// to the page as the options ask.
        /// </summary>
        internal string RenderPdf(string dir, IList<int> sheets, bool onePagePerSheet, bool allColumnsInOnePage)
        {
            var copy = Book is HSSFWorkbook
                ? (IWorkbook)new HSSFWorkbook(new MemoryStream(NativeBytes()))
                : new XSSFWorkbook(new MemoryStream(NativeBytes()));
            var keep = sheets ?? Enumerable.Range(0, copy.NumberOfSheets).Where(i => !Book.IsSheetHidden(i) && !Book.IsSheetVeryHidden(i)).ToList();
            if (keep.Count == 0) throw new CellsException(ExceptionType.InvalidData, "The workbook has no visible sheet to print.");
            for (int i = copy.NumberOfSheets - 1; i >= 0; i--)
                if (!keep.Contains(i)) copy.RemoveSheetAt(i);
            for (int i = 0; i < copy.NumberOfSheets; i++)
            {
                copy.SetSheetHidden(i, SheetState.Visible);
                var sheet = copy.GetSheetAt(i);
                var setup = Sheets[keep[i]].PageSetup;
                setup.ApplyTo(copy, i);
                if (onePagePerSheet || allColumnsInOnePage)
                {
                    sheet.FitToPage = true;
                    sheet.PrintSetup.FitWidth = 1;
                    sheet.PrintSetup.FitHeight = (short)(onePagePerSheet ? 1 : 0);
                }
            }
            copy.SetActiveSheet(0);
            copy.SetSelectedTab(0);
            string input = Path.Combine(dir, "book-" + Guid.NewGuid().ToString("N") + "." + NativeExtension);
            using (var fs = new FileStream(input, FileMode.Create, FileAccess.Write))
                copy.Write(fs, false);
            return OfficeTools.Convert(input, "pdf:calc_pdf_Export", dir);
        }

        void SavePdf(Stream stream, PdfSaveOptions o)
        {
            string dir = OfficeTools.NewTempDir();
            try
            {
                string pdf = RenderPdf(dir, null, o.OnePagePerSheet, o.AllColumnsInOnePagePerSheet);
                int count = OfficeTools.PdfPageCount(pdf);
                int first = Math.Max(0, o.PageIndex);
                int last = o.PageCount > 0 ? Math.Min(count, first + o.PageCount) - 1 : count - 1;
                if (first > 0 || last < count - 1)
                {
                    if (first > last) throw new ArgumentOutOfRangeException("PageIndex", "No page is left to save.");
                    var pages = new List<KeyValuePair<string, int>>();
                    for (int p = first; p <= last; p++) pages.Add(new KeyValuePair<string, int>(pdf, p + 1));
                    string picked = Path.Combine(dir, "picked.pdf");
                    OfficeTools.PickPdfPages(pages, picked);
                    pdf = picked;
                    count = last - first + 1;
                }
                if (o.PageSavingCallback != null)
                {
                    for (int p = 0; p < count; p++)
                    {
                        o.PageSavingCallback.PageStartSaving(new Rendering.PageStartSavingArgs(p, count));
                        o.PageSavingCallback.PageEndSaving(new Rendering.PageEndSavingArgs(p, count));
                    }
                }
                byte[] bytes = File.ReadAllBytes(pdf);
                stream.Write(bytes, 0, bytes.Length);
            }
            finally
            {
                OfficeTools.DeleteDir(dir);
            }
        }

        /// <summary>The active sheet as text, one line per row, cells as displayed.</summary>
        void SaveText(Stream stream, char separator)
        {
            var sheet = Book.GetSheetAt(Sheets.ActiveSheetIndex);
            var fmt = new DataFormatter(System.Globalization.CultureInfo.InvariantCulture);
            var eval = Book.GetCreationHelper().CreateFormulaEvaluator();
            var writer = new StreamWriter(stream, new System.Text.UTF8Encoding(false));
            for (int r = 0; r <= sheet.LastRowNum; r++)
            {
                var row = sheet.GetRow(r);
                var cells = new List<string>();
                if (row != null && row.LastCellNum > 0)
                {
                    for (int c = 0; c < row.LastCellNum; c++)
                    {
                        var cell = row.GetCell(c);
                        string v = cell == null ? "" : fmt.FormatCellValue(cell, eval);
                        if (separator == ',' && (v.Contains(",") || v.Contains("\"") || v.Contains("\n")))
                            v = "\"" + v.Replace("\"", "\"\"") + "\"";
                        cells.Add(v);
                    }
                }
                writer.Write(string.Join(separator.ToString(), cells));
                writer.Write("\r\n");
            }
            writer.Flush();
        }
    }

    public class WorksheetCollection : IEnumerable<Worksheet>
    {
        readonly Workbook _book;
        readonly List<Worksheet> _sheets = new List<Worksheet>();

        internal WorksheetCollection(Workbook book)
        {
            _book = book;
            Reload();
        }

        internal void Reload()
        {
            _sheets.Clear();
            for (int i = 0; i < _book.Book.NumberOfSheets; i++)
                _sheets.Add(new Worksheet(_book, _book.Book.GetSheetAt(i)));
        }

        public int Count
        {
            get { return _sheets.Count; }
        }

        public Worksheet this[int index]
        {
            get { return _sheets[index]; }
        }

        public Worksheet this[string sheetName]
        {
            get { return _sheets.FirstOrDefault(s => string.Equals(s.Name, sheetName, StringComparison.OrdinalIgnoreCase)); }
        }

        public int ActiveSheetIndex
        {
            get { return _sheets.Count == 0 ? 0 : _book.Book.ActiveSheetIndex; }
            set
            {
                _book.Book.SetActiveSheet(value);
                _book.Book.SetSelectedTab(value);
            }
        }

        string FreeName()
        {
            for (int n = _sheets.Count + 1; ; n++)
            {
                string name = "Sheet" + n;
                if (this[name] == null) return name;
            }
        }

        /// <summary>Adds a sheet at the end; returns its index.</summary>
        public int Add()
        {
            Add(FreeName());
            return _sheets.Count - 1;
        }

        public Worksheet Add(string sheetName)
        {
            var sheet = new Worksheet(_book, _book.Book.CreateSheet(sheetName));
            _sheets.Add(sheet);
            return sheet;
        }

        public Worksheet Insert(int index, SheetType type)
        {
            var sheet = Add(FreeName());
            _book.Book.SetSheetOrder(sheet.Name, index);
            _sheets.Remove(sheet);
            _sheets.Insert(index, sheet);
            return sheet;
        }

        public void Clear()
        {
            for (int i = _book.Book.NumberOfSheets - 1; i >= 0; i--)
                _book.Book.RemoveSheetAt(i);
            _sheets.Clear();
        }

        internal int IndexOf(Worksheet sheet)
        {
            return _sheets.IndexOf(sheet);
        }

        public IEnumerator<Worksheet> GetEnumerator()
        {
            return _sheets.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class Worksheet
    {
        internal readonly Workbook Book;
        internal ISheet Sheet;
        readonly PageSetup _pageSetup;
        // Sizes in pixels of the pictures added through the stand-in, in the order added.
        internal readonly List<Drawing.Picture> AddedPictures = new List<Drawing.Picture>();

        internal Worksheet(Workbook book, ISheet sheet)
        {
            Book = book;
            Sheet = sheet;
            _pageSetup = new PageSetup(this);
        }

        internal int Index
        {
            get { return Book.Book.GetSheetIndex(Sheet); }
        }

        public string Name
        {
            get { return Sheet.SheetName; }
            set { Book.Book.SetSheetName(Index, value); }
        }

        public SheetType Type
        {
            get { return SheetType.Worksheet; }
        }

        public bool IsVisible
        {
            get { return !Book.Book.IsSheetHidden(Index) && !Book.Book.IsSheetVeryHidden(Index); }
            set { Book.Book.SetSheetHidden(Index, value ? SheetState.Visible : SheetState.Hidden); }
        }

        public PageSetup PageSetup
        {
            get { return _pageSetup; }
        }

        public Cells Cells
        {
            get { return new Cells(this); }
        }

        public Drawing.PictureCollection Pictures
        {
            get { return new Drawing.PictureCollection(this); }
        }

        /// <summary>Replaces this sheet's content with a copy of another sheet (of any workbook).</summary>
        public void Copy(Worksheet source)
        {
            var dst = Sheet;
            for (int r = dst.LastRowNum; r >= 0; r--)
            {
                var row = dst.GetRow(r);
                if (row != null) dst.RemoveRow(row);
            }
            while (dst.NumMergedRegions > 0) dst.RemoveMergedRegion(0);
            SheetCopier.CopyContent(source.Sheet, dst);
            _pageSetup.CopyFrom(source.PageSetup);
        }
    }

    /// <summary>Print settings of a sheet.</summary>
    public class PageSetup
    {
        readonly Worksheet _sheet;
        string _printArea;

        internal PageSetup(Worksheet sheet)
        {
            _sheet = sheet;
        }

        public string PrintArea
        {
            get { return _printArea; }
            set
            {
                _printArea = value;
                ApplyTo(_sheet.Book.Book, _sheet.Index);
            }
        }

        public PaperSizeType PaperSize
        {
            get { return (PaperSizeType)_sheet.Sheet.PrintSetup.PaperSize; }
            set { _sheet.Sheet.PrintSetup.PaperSize = (short)value; }
        }

        public PageOrientationType Orientation
        {
            get { return _sheet.Sheet.PrintSetup.Landscape ? PageOrientationType.Landscape : PageOrientationType.Portrait; }
            set { _sheet.Sheet.PrintSetup.Landscape = value == PageOrientationType.Landscape; }
        }

        internal void CopyFrom(PageSetup other)
        {
            var a = other._sheet.Sheet.PrintSetup;
            var b = _sheet.Sheet.PrintSetup;
            b.PaperSize = a.PaperSize;
            b.Landscape = a.Landscape;
            if (!string.IsNullOrEmpty(other._printArea)) PrintArea = other._printArea;
        }

        internal void ApplyTo(IWorkbook book, int index)
        {
            // Written absolute ($A$1:$J$40): LibreOffice ignores a relative print area.
            if (!string.IsNullOrEmpty(_printArea))
                book.SetPrintArea(index, string.Join(",", _printArea.Split(',').Select(a => CellRangeAddress.ValueOf(a.Trim()).FormatAsString(null, true))));
        }
    }

    /// <summary>Copies cell values, formulas, styles, merged areas and sizes from one sheet to another.</summary>
    internal static class SheetCopier
    {
        internal static void CopyContent(ISheet src, ISheet dst, int rowOffset = 0, int colOffset = 0, bool skipBlanks = false)
        {
            var styles = new Dictionary<short, ICellStyle>();
            bool sameBook = src.Workbook == dst.Workbook;
            for (int r = src.FirstRowNum; r <= src.LastRowNum; r++)
            {
                var sr = src.GetRow(r);
                if (sr == null) continue;
                var dr = dst.GetRow(r + rowOffset) ?? dst.CreateRow(r + rowOffset);
                if (sr.IsFormatted || sr.Height != src.DefaultRowHeight) dr.Height = sr.Height;
                for (int c = Math.Max((short)0, sr.FirstCellNum); c < sr.LastCellNum; c++)
                {
                    var sc = sr.GetCell(c);
                    if (sc == null || (skipBlanks && sc.CellType == CellType.Blank)) continue;
                    var dc = dr.GetCell(c + colOffset) ?? dr.CreateCell(c + colOffset);
                    CopyCell(sc, dc, styles, sameBook);
                }
            }
            if (rowOffset == 0 && colOffset == 0)
            {
                for (int i = 0; i < src.NumMergedRegions; i++)
                    dst.AddMergedRegion(src.GetMergedRegion(i).Copy());
                int maxCol = 0;
                for (int r = src.FirstRowNum; r <= src.LastRowNum; r++)
                {
                    var row = src.GetRow(r);
                    if (row != null) maxCol = Math.Max(maxCol, row.LastCellNum);
                }
                for (int c = 0; c < maxCol; c++)
                {
                    dst.SetColumnWidth(c, src.GetColumnWidth(c));
                    if (src.IsColumnHidden(c)) dst.SetColumnHidden(c, true);
                }
            }
        }

        static void CopyCell(ICell sc, ICell dc, Dictionary<short, ICellStyle> styles, bool sameBook)
        {
            if (sc.CellStyle != null)
            {
                if (sameBook) dc.CellStyle = sc.CellStyle;
                else
                {
                    ICellStyle st;
                    if (!styles.TryGetValue(sc.CellStyle.Index, out st))
                    {
                        st = dc.Sheet.Workbook.CreateCellStyle();
                        try { st.CloneStyleFrom(sc.CellStyle); }
                        catch (Exception) { st.DataFormat = dc.Sheet.Workbook.CreateDataFormat().GetFormat(sc.CellStyle.GetDataFormatString() ?? "General"); }
                        styles[sc.CellStyle.Index] = st;
                    }
                    dc.CellStyle = st;
                }
            }
            switch (sc.CellType)
            {
                case CellType.Numeric: dc.SetCellValue(sc.NumericCellValue); break;
                case CellType.String: dc.SetCellValue(sc.StringCellValue); break;
                case CellType.Boolean: dc.SetCellValue(sc.BooleanCellValue); break;
                case CellType.Formula:
                    try { dc.SetCellFormula(sc.CellFormula); }
                    catch (Exception) { CopyCached(sc, dc); }
                    break;
                case CellType.Error: dc.SetCellErrorValue(sc.ErrorCellValue); break;
                default: dc.SetBlank(); break;
            }
        }

        static void CopyCached(ICell sc, ICell dc)
        {
            switch (sc.CachedFormulaResultType)
            {
                case CellType.Numeric: dc.SetCellValue(sc.NumericCellValue); break;
                case CellType.Boolean: dc.SetCellValue(sc.BooleanCellValue); break;
                default: dc.SetCellValue(sc.StringCellValue); break;
            }
        }
    }
}
