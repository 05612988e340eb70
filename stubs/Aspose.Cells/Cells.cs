// Stand-in for the spreadsheet library "Aspose.Cells": cells, ranges, pictures and the save option
// classes, over NPOI.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;

namespace Aspose.Cells
{
    public class Cells
    {
        readonly Worksheet _sheet;

        internal Cells(Worksheet sheet)
        {
            _sheet = sheet;
        }

        public Cell this[int row, int column]
        {
            get
            {
                var r = _sheet.Sheet.GetRow(row) ?? _sheet.Sheet.CreateRow(row);
                return new Cell(r.GetCell(column) ?? r.CreateCell(column));
            }
        }

        /// <summary>The smallest range holding every cell with content.</summary>
        public Range MaxDisplayRange
        {
            get
            {
                var s = _sheet.Sheet;
                int firstRow = -1, lastRow = -1, firstCol = int.MaxValue, lastCol = -1;
                for (int r = s.FirstRowNum; r <= s.LastRowNum; r++)
                {
                    var row = s.GetRow(r);
                    if (row == null || row.LastCellNum <= 0) continue;
                    bool any = false;
                    for (int c = Math.Max((short)0, row.FirstCellNum); c < row.LastCellNum; c++)
                    {
                        var cell = row.GetCell(c);
                        if (cell == null || cell.CellType == CellType.Blank) continue;
                        any = true;
                        firstCol = Math.Min(firstCol, c);
                        lastCol = Math.Max(lastCol, c);
                    }
                    if (!any) continue;
                    if (firstRow < 0) firstRow = r;
                    lastRow = r;
                }
                if (firstRow < 0) return new Range(_sheet, 0, 0, 1, 1);
                return new Range(_sheet, firstRow, firstCol, lastRow - firstRow + 1, lastCol - firstCol + 1);
            }
        }

        public Range CreateRange(int firstRow, int firstColumn, int totalRows, int totalColumns)
        {
            return new Range(_sheet, firstRow, firstColumn, totalRows, totalColumns);
        }

        public void SetRowHeightPixel(int row, int pixels)
        {
            var r = _sheet.Sheet.GetRow(row) ?? _sheet.Sheet.CreateRow(row);
            r.HeightInPoints = pixels * 0.75f;
        }

        public void SetColumnWidthPixel(int column, int pixels)
        {
            // Column widths are kept in 1/256 of a character of about 7 pixels.
            _sheet.Sheet.SetColumnWidth(column, Math.Min(255 * 256, (int)Math.Round(pixels / 7.0 * 256)));
        }
    }

    public class Cell
    {
        readonly ICell _cell;

        internal Cell(ICell cell)
        {
            _cell = cell;
        }

        public void PutValue(string stringValue)
        {
            _cell.SetCellValue(stringValue);
        }
    }

    public enum PasteType
    {
        All = 0,
        Values = 4,
    }

    public class PasteOptions
    {
        public PasteType PasteType { get; set; }
        public bool SkipBlanks { get; set; }
        public bool OnlyVisibleCells { get; set; }
    }

    public class Range
    {
        readonly Worksheet _sheet;

        internal Range(Worksheet sheet, int firstRow, int firstColumn, int rowCount, int columnCount)
        {
            _sheet = sheet;
            FirstRow = firstRow;
            FirstColumn = firstColumn;
            RowCount = rowCount;
            ColumnCount = columnCount;
        }

        public int FirstRow { get; private set; }
        public int FirstColumn { get; private set; }
        public int RowCount { get; private set; }
        public int ColumnCount { get; private set; }

        /// <summary>Copies the cells of another range into this one (its top left corner).</summary>
        public void Copy(Range source, PasteOptions options)
        {
            var src = source._sheet.Sheet;
            var dst = _sheet.Sheet;
            var tmpBook = src.Workbook;
            int rowOffset = FirstRow - source.FirstRow;
            int colOffset = FirstColumn - source.FirstColumn;
            var styles = new Dictionary<short, ICellStyle>();
            for (int r = source.FirstRow; r < source.FirstRow + source.RowCount; r++)
            {
                var sr = src.GetRow(r);
                if (sr == null) continue;
                if (options != null && options.OnlyVisibleCells && sr.ZeroHeight) continue;
                var dr = dst.GetRow(r + rowOffset) ?? dst.CreateRow(r + rowOffset);
                for (int c = source.FirstColumn; c < source.FirstColumn + source.ColumnCount; c++)
                {
                    if (options != null && options.OnlyVisibleCells && src.IsColumnHidden(c)) continue;
                    var sc = sr.GetCell(c);
                    if (sc == null || (options != null && options.SkipBlanks && sc.CellType == CellType.Blank)) continue;
                    var dc = dr.GetCell(c + colOffset) ?? dr.CreateCell(c + colOffset);
                    if (options == null || options.PasteType == PasteType.All)
                    {
                        if (src.Workbook == dst.Workbook) dc.CellStyle = sc.CellStyle;
                        else
                        {
                            ICellStyle st;
                            if (!styles.TryGetValue(sc.CellStyle.Index, out st))
                            {
                                st = dst.Workbook.CreateCellStyle();
                                try { st.CloneStyleFrom(sc.CellStyle); } catch (Exception) { }
                                styles[sc.CellStyle.Index] = st;
                            }
                            dc.CellStyle = st;
                        }
                    }
                    switch (sc.CellType == CellType.Formula ? sc.CachedFormulaResultType : sc.CellType)
                    {
                        case CellType.Numeric: dc.SetCellValue(sc.NumericCellValue); break;
                        case CellType.Boolean: dc.SetCellValue(sc.BooleanCellValue); break;
                        case CellType.String: dc.SetCellValue(sc.StringCellValue); break;
                        case CellType.Error: dc.SetCellErrorValue(sc.ErrorCellValue); break;
                        default: dc.SetBlank(); break;
                    }
                }
            }
        }
    }

    public abstract class SaveOptions
    {
        public abstract SaveFormat SaveFormat { get; }
    }

    public class PdfSaveOptions : SaveOptions
    {
        public override SaveFormat SaveFormat
        {
            get { return SaveFormat.Pdf; }
        }

        public bool OnePagePerSheet { get; set; }
        public bool AllColumnsInOnePagePerSheet { get; set; }
        /// <summary>First page to save (zero-based).</summary>
        public int PageIndex { get; set; }
        /// <summary>Number of pages to save; 0 saves all from PageIndex on.</summary>
        public int PageCount { get; set; }
        public Rendering.PdfOptimizationType OptimizationType { get; set; }
        public Rendering.IPageSavingCallback PageSavingCallback { get; set; }
    }

    public class TxtSaveOptions : SaveOptions
    {
        public TxtSaveOptions()
        {
            Separator = ',';
        }

        public override SaveFormat SaveFormat
        {
            get { return Separator == '\t' ? SaveFormat.TabDelimited : SaveFormat.Csv; }
        }

        public char Separator { get; set; }
    }
}

namespace Aspose.Cells.Drawing
{
    public enum ImageType
    {
        Bmp = 0,
        Emf = 1,
        Gif = 3,
        Jpeg = 5,
        Png = 6,
        Tiff = 7,
        Wmf = 9,
    }

    public class Picture
    {
        internal Picture(int width, int height)
        {
            Width = width;
            Height = height;
        }

        /// <summary>Size in pixels.</summary>
        public int Width { get; private set; }
        public int Height { get; private set; }
    }

    public class PictureCollection
    {
        readonly Worksheet _sheet;

        internal PictureCollection(Worksheet sheet)
        {
            _sheet = sheet;
        }

        List<IPicture> All()
        {
            var d = _sheet.Sheet.DrawingPatriarch;
            if (d == null) return new List<IPicture>();
            var x = d as XSSFDrawing;
            if (x != null) return x.GetShapes().OfType<XSSFPicture>().Cast<IPicture>().ToList();
            var h = d as HSSFPatriarch;
            if (h != null) return h.Children.OfType<HSSFPicture>().Cast<IPicture>().ToList();
            return new List<IPicture>();
        }

        public int Count
        {
            get { return All().Count; }
        }

        public Picture this[int index]
        {
            get
            {
                var all = All();
                int loaded = all.Count - _sheet.AddedPictures.Count;
                if (index >= loaded) return _sheet.AddedPictures[index - loaded];
                using (var img = System.Drawing.Image.FromStream(new MemoryStream(all[index].PictureData.Data)))
                    return new Picture(img.Width, img.Height);
            }
        }

        /// <summary>Adds a picture at a cell; the scales are in percent of the picture's own size.</summary>
        public int Add(int upperLeftRow, int upperLeftColumn, Stream stream, int widthScale, int heightScale)
        {
            byte[] data = OfficeStandIn.OfficeTools.ReadAll(stream);
            var book = _sheet.Book.Book;
            PictureType type;
            using (var img = System.Drawing.Image.FromStream(new MemoryStream(data)))
            {
                if (img.RawFormat.Equals(System.Drawing.Imaging.ImageFormat.Jpeg)) type = PictureType.JPEG;
                else if (img.RawFormat.Equals(System.Drawing.Imaging.ImageFormat.Png)) type = PictureType.PNG;
                else
                {
                    using (var ms = new MemoryStream())
                    {
                        img.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                        data = ms.ToArray();
                    }
                    type = PictureType.PNG;
                }
            }
            int idx = book.AddPicture(data, type);
            var drawing = _sheet.Sheet.DrawingPatriarch ?? _sheet.Sheet.CreateDrawingPatriarch();
            var anchor = book.GetCreationHelper().CreateClientAnchor();
            anchor.Col1 = upperLeftColumn;
            anchor.Row1 = upperLeftRow;
            var pic = drawing.CreatePicture(anchor, idx);
            double sx = widthScale / 100.0, sy = heightScale / 100.0;
            pic.Resize(sx, sy);
            using (var img = System.Drawing.Image.FromStream(new MemoryStream(data)))
                _sheet.AddedPictures.Add(new Picture((int)Math.Round(img.Width * sx), (int)Math.Round(img.Height * sy)));
            return Count - 1;
        }
    }
}
