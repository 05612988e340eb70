// Stand-in for the legacy "Aspose.Excel" spreadsheet API (workbook, sheets, cells, styles), written
// from the calls the report formatter makes. Saving hands the workbook to NPOI (HSSF, .xls).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.HSSF.Util;
using NPOI.SS.UserModel;

namespace Aspose.Excel
{
    public enum TextAlignmentType { General, Left, Center, Right, Top, Bottom, Justify }

    public enum CellBorderType { None, Thin, Medium, Thick }

    public enum BorderType { LeftBorder, RightBorder, TopBorder, BottomBorder }

    public enum FontUnderlineType { None, Single }

    /// <summary>The workbook.</summary>
    public class Excel
    {
        public Excel()
        {
            Worksheets = new Worksheets();
            Styles = new Styles();
            Worksheets.Add("Sheet1");
        }

        public Worksheets Worksheets { get; }

        public Styles Styles { get; }

        /// <summary>Licences are never accepted by the stand-in: this fails as with an invalid licence.</summary>
        public static void SetLicense(string licenseFile)
        {
            throw new InvalidOperationException("The licence is invalid: " + licenseFile);
        }

        /// <summary>Writes the workbook as an Excel 97-2003 (.xls) file.</summary>
        public void Save(string fileName)
        {
            var book = new HSSFWorkbook();
            var styles = new Dictionary<Style, ICellStyle>();
            foreach (var ws in Worksheets.All)
                ws.WriteTo(book, styles);
            using (var fs = new FileStream(fileName, FileMode.Create, FileAccess.Write))
                book.Write(fs);
        }
    }

    public class Worksheets
    {
        internal readonly List<Worksheet> All = new List<Worksheet>();

        public Worksheet this[int index] => All[index];

        public int Count => All.Count;

        /// <summary>Adds a sheet named "SheetN" and returns its index.</summary>
        public int Add() => Add("Sheet" + (All.Count + 1));

        public int Add(string name)
        {
            All.Add(new Worksheet(name));
            return All.Count - 1;
        }
    }

    public class Styles
    {
        readonly List<Style> all = new List<Style>();

        /// <summary>Adds a new default style and returns its index.</summary>
        public int Add()
        {
            all.Add(new Style());
            return all.Count - 1;
        }

        public Style this[int index] => all[index];
    }

    public class Font
    {
        public string Name { get; set; } = "Arial";
        public double Size { get; set; } = 10;
        public Color Color { get; set; } = Color.Black;
        public bool IsBold { get; set; }
        public bool IsItalic { get; set; }
        public FontUnderlineType Underline { get; set; }

        internal void CopyFrom(Font f)
        {
            Name = f.Name; Size = f.Size; Color = f.Color; IsBold = f.IsBold; IsItalic = f.IsItalic; Underline = f.Underline;
        }
    }

    public class Border
    {
        public CellBorderType LineStyle { get; set; }
        public Color Color { get; set; } = Color.Black;
    }

    public class Borders
    {
        readonly Border[] borders = { new Border(), new Border(), new Border(), new Border() };

        public Border this[BorderType type] => borders[(int)type];
    }

    /// <summary>A cell style; cells and ranges hold references to it, so a change shows in every cell using it.</summary>
    public class Style
    {
        public Font Font { get; } = new Font();
        public Borders Borders { get; } = new Borders();
        public TextAlignmentType HorizontalAlignment { get; set; }
        public TextAlignmentType VerticalAlignment { get; set; } = TextAlignmentType.Bottom;
        /// <summary>Built-in number format index (0 = General).</summary>
        public int Number { get; set; }

        public void Copy(Style style)
        {
            if (style == null) return;
            Font.CopyFrom(style.Font);
            foreach (BorderType t in Enum.GetValues(typeof(BorderType)))
            {
                Borders[t].LineStyle = style.Borders[t].LineStyle;
                Borders[t].Color = style.Borders[t].Color;
            }
            HorizontalAlignment = style.HorizontalAlignment;
            VerticalAlignment = style.VerticalAlignment;
            Number = style.Number;
        }
    }

    /// <summary>Which properties of a style Cells.ApplyStyle applies.</summary>
    public class StyleFlag
    {
        public bool VerticalAlignment { get; set; }
    }

    public class Cell
    {
        Style style;

        internal Cell(int row, byte column)
        {
            Row = row;
            Column = column;
        }

        public int Row { get; internal set; }
        public byte Column { get; internal set; }
        public object Value { get; private set; }
        public string StringValue => Value == null ? "" : Convert.ToString(Value, System.Globalization.CultureInfo.InvariantCulture);

        /// <summary>Formula text as in Excel, starting with '='.</summary>
        public string Formula
        {
            get { return Value is FormulaValue f ? f.Text : null; }
            set { Value = value == null ? null : new FormulaValue(value); }
        }

        /// <summary>The cell's style; a cell that has none gets its own default style.</summary>
        public Style Style
        {
            get { return style ?? (style = new Style()); }
            set { style = value; }
        }

        internal bool HasStyle => style != null;

        public void PutValue(string value) { Value = value; }
        public void PutValue(double value) { Value = value; }
        public void PutValue(int value) { Value = (double)value; }
        public void PutValue(bool value) { Value = value; }

        public void PutValue(object value)
        {
            if (value == null || value is string || value is bool) Value = value;
            else if (value is IConvertible) Value = Convert.ToDouble(value, System.Globalization.CultureInfo.InvariantCulture);
            else Value = value.ToString();
        }

        internal sealed class FormulaValue
        {
            internal FormulaValue(string text) { Text = text; }
            internal string Text { get; }
            public override string ToString() => Text;
        }
    }

    public class Range
    {
        readonly Cells cells;
        readonly int row, rows, columns;
        readonly byte column;
        Style style;

        internal Range(Cells cells, int row, byte column, int rows, int columns)
        {
            this.cells = cells; this.row = row; this.column = column; this.rows = rows; this.columns = columns;
        }

        /// <summary>Setting it gives every cell of the range this style.</summary>
        public Style Style
        {
            get { return style; }
            set
            {
                style = value;
                for (int r = row; r < row + rows; r++)
                    for (int c = column; c < column + columns; c++)
                        cells[r, (byte)c].Style = value;
            }
        }

        /// <summary>Draws one edge of the range's outline; the edge cells get their own copy of their style.</summary>
        public void SetOutlineBorder(BorderType borderType, CellBorderType lineStyle, Color color)
        {
            for (int r = row; r < row + rows; r++)
                for (int c = column; c < column + columns; c++)
                {
                    bool edge = borderType == BorderType.LeftBorder ? c == column
                        : borderType == BorderType.RightBorder ? c == column + columns - 1
                        : borderType == BorderType.TopBorder ? r == row
                        : r == row + rows - 1;
                    if (!edge) continue;
                    var cell = cells[r, (byte)c];
                    var own = new Style();
                    own.Copy(cell.Style);
                    own.Borders[borderType].LineStyle = lineStyle;
                    own.Borders[borderType].Color = color;
                    cell.Style = own;
                }
        }
    }

    public class Cells
    {
        readonly SortedDictionary<long, Cell> cells = new SortedDictionary<long, Cell>();
        internal readonly Dictionary<int, double> RowHeights = new Dictionary<int, double>();
        internal readonly Dictionary<int, double> ColumnWidths = new Dictionary<int, double>();
        internal readonly HashSet<int> HiddenRows = new HashSet<int>();
        internal readonly HashSet<int> HiddenColumns = new HashSet<int>();

        static long Key(int row, int column) => ((long)row << 8) | (uint)column;

        internal IEnumerable<Cell> All => cells.Values;

        /// <summary>The sheet's own default style (written as every column's style), once ApplyStyle set it.</summary>
        internal Style SheetStyle;

        /// <summary>Default column width in characters.</summary>
        public double StandardWidth { get; set; } = 8.43;

        /// <summary>Default row height in points.</summary>
        public double StandardHeight { get; set; } = 12.75;

        /// <summary>Gives the whole sheet (its cells and its default) the flagged properties of the style.</summary>
        public void ApplyStyle(Style style, StyleFlag flag)
        {
            if (!flag.VerticalAlignment) return;
            (SheetStyle ?? (SheetStyle = new Style())).VerticalAlignment = style.VerticalAlignment;
            foreach (var cell in cells.Values)
            {
                var own = new Style();
                own.Copy(cell.Style);
                own.VerticalAlignment = style.VerticalAlignment;
                cell.Style = own;
            }
        }

        public Cell this[int row, byte column]
        {
            get
            {
                if (!cells.TryGetValue(Key(row, column), out var cell))
                    cells[Key(row, column)] = cell = new Cell(row, column);
                return cell;
            }
        }

        public Cell this[string cellName]
        {
            get
            {
                NameToIndex(cellName, out int row, out int column);
                return this[row, (byte)column];
            }
        }

        public Range CreateRange(int firstRow, byte firstColumn, int rowNumber, int columnNumber)
        {
            return new Range(this, firstRow, firstColumn, rowNumber, columnNumber);
        }

        public void ImportArray(string[,] values, int firstRow, byte firstColumn)
        {
            for (int r = 0; r < values.GetLength(0); r++)
                for (int c = 0; c < values.GetLength(1); c++)
                    if (values[r, c] != null)
                        this[firstRow + r, (byte)(firstColumn + c)].PutValue(values[r, c]);
        }

        public void ImportArray(object[,] values, int firstRow, byte firstColumn)
        {
            for (int r = 0; r < values.GetLength(0); r++)
                for (int c = 0; c < values.GetLength(1); c++)
                    if (values[r, c] != null)
                        this[firstRow + r, (byte)(firstColumn + c)].PutValue(values[r, c]);
        }

        /// <summary>Row height in points.</summary>
        public void SetRowHeight(int row, double height) { RowHeights[row] = height; }

        /// <summary>Column width in characters.</summary>
        public void SetColumnWidth(byte column, double width) { ColumnWidths[column] = width; }

        public void HideRow(int row) { HiddenRows.Add(row); }

        public void HideColumn(byte column) { HiddenColumns.Add(column); }

        public void InsertRows(int rowIndex, int totalRows) { Move(rowIndex, totalRows, true); }

        public void DeleteRow(int rowIndex) { Remove(rowIndex, true); Move(rowIndex + 1, -1, true); }

        public void InsertColumn(byte columnIndex) { Move(columnIndex, 1, false); }

        public void DeleteColumn(byte columnIndex) { Remove(columnIndex, false); Move(columnIndex + 1, -1, false); }

        void Remove(int index, bool rows)
        {
            var gone = new List<long>();
            foreach (var kv in cells)
                if ((rows ? kv.Value.Row : kv.Value.Column) == index) gone.Add(kv.Key);
            foreach (var k in gone) cells.Remove(k);
            var sizes = rows ? RowHeights : ColumnWidths;
            sizes.Remove(index);
            (rows ? HiddenRows : HiddenColumns).Remove(index);
        }

        /// <summary>Moves every row (or column) from index on by delta.</summary>
        void Move(int from, int delta, bool rows)
        {
            var moved = new List<Cell>();
            var keys = new List<long>();
            foreach (var kv in cells)
                if ((rows ? kv.Value.Row : kv.Value.Column) >= from) { moved.Add(kv.Value); keys.Add(kv.Key); }
            foreach (var k in keys) cells.Remove(k);
            foreach (var cell in moved)
            {
                if (rows) cell.Row += delta; else cell.Column = (byte)(cell.Column + delta);
                cells[Key(cell.Row, cell.Column)] = cell;
            }
            var sizes = rows ? RowHeights : ColumnWidths;
            var old = new Dictionary<int, double>(sizes);
            sizes.Clear();
            foreach (var kv in old) sizes[kv.Key >= from ? kv.Key + delta : kv.Key] = kv.Value;
            var hidden = rows ? HiddenRows : HiddenColumns;
            var was = new List<int>(hidden);
            hidden.Clear();
            foreach (var i in was) hidden.Add(i >= from ? i + delta : i);
        }

        /// <summary>0 gives "A", 26 gives "AA".</summary>
        public static string ColumnIndexToName(byte column)
        {
            int c = column;
            string name = "";
            do
            {
                name = (char)('A' + c % 26) + name;
                c = c / 26 - 1;
            } while (c >= 0);
            return name;
        }

        /// <summary>0 gives "1".</summary>
        public static string RowIndexToName(int row)
        {
            return (row + 1).ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        internal static void NameToIndex(string cellName, out int row, out int column)
        {
            int i = 0;
            column = 0;
            while (i < cellName.Length && char.IsLetter(cellName[i]))
                column = column * 26 + (char.ToUpperInvariant(cellName[i++]) - 'A' + 1);
            column -= 1;
            row = int.Parse(cellName.Substring(i), System.Globalization.CultureInfo.InvariantCulture) - 1;
            if (column < 0 || row < 0) throw new ArgumentException("Invalid cell name: " + cellName);
        }
    }

    /// <summary>Horizontal page breaks: a break above the named cell's row.</summary>
    public class HPageBreaks
    {
        internal readonly List<int> Rows = new List<int>();

        public int Add(string cellName)
        {
            Cells.NameToIndex(cellName, out int row, out _);
            Rows.Add(row);
            return Rows.Count - 1;
        }
    }

    /// <summary>Vertical page breaks: a break left of the named cell's column.</summary>
    public class VPageBreaks
    {
        internal readonly List<int> Columns = new List<int>();

        public int Add(string cellName)
        {
            Cells.NameToIndex(cellName, out _, out int column);
            Columns.Add(column);
            return Columns.Count - 1;
        }
    }

    public class Worksheet
    {
        internal Worksheet(string name) { Name = name; }

        public string Name { get; set; }
        public Cells Cells { get; } = new Cells();
        public HPageBreaks HPageBreaks { get; } = new HPageBreaks();
        public VPageBreaks VPageBreaks { get; } = new VPageBreaks();

        /// <summary>Fits the column's width to its longest displayed value.</summary>
        public void AutoFitColumn(byte column)
        {
            int longest = 0;
            foreach (var cell in Cells.All)
                if (cell.Column == column && cell.Value != null)
                    longest = Math.Max(longest, cell.StringValue.Length);
            if (longest > 0)
                Cells.SetColumnWidth(column, longest + 2);
        }

        internal void WriteTo(HSSFWorkbook book, Dictionary<Style, ICellStyle> styles)
        {
            var sheet = book.CreateSheet(Name);
            sheet.DefaultColumnWidth = Cells.StandardWidth;
            sheet.DefaultRowHeightInPoints = (float)Cells.StandardHeight;
            if (Cells.SheetStyle != null)
            {
                var cs = ToNpoi(book, Cells.SheetStyle);
                for (int c = 0; c < 256; c++)
                    sheet.SetDefaultColumnStyle(c, cs);
            }
            foreach (var c in Cells.All)
            {
                var row = sheet.GetRow(c.Row) ?? sheet.CreateRow(c.Row);
                var cell = row.CreateCell(c.Column);
                switch (c.Value)
                {
                    case null: break;
                    case double d: cell.SetCellValue(d); break;
                    case bool b: cell.SetCellValue(b); break;
                    case Cell.FormulaValue f: cell.SetCellFormula(f.Text.TrimStart('=')); break;
                    default: cell.SetCellValue(c.StringValue); break;
                }
                if (c.HasStyle)
                {
                    if (!styles.TryGetValue(c.Style, out var cs))
                        styles[c.Style] = cs = ToNpoi(book, c.Style);
                    cell.CellStyle = cs;
                }
            }
            foreach (var kv in Cells.RowHeights)
                (sheet.GetRow(kv.Key) ?? sheet.CreateRow(kv.Key)).HeightInPoints = (float)kv.Value;
            foreach (var kv in Cells.ColumnWidths)
                sheet.SetColumnWidth(kv.Key, (int)Math.Min(255 * 256, kv.Value * 256));
            foreach (var r in Cells.HiddenRows)
                (sheet.GetRow(r) ?? sheet.CreateRow(r)).ZeroHeight = true;
            foreach (var c in Cells.HiddenColumns)
                sheet.SetColumnHidden(c, true);
            foreach (var r in HPageBreaks.Rows)
                if (r > 0) sheet.SetRowBreak(r - 1);
            foreach (var c in VPageBreaks.Columns)
                if (c > 0) sheet.SetColumnBreak(c - 1);
        }

        static ICellStyle ToNpoi(HSSFWorkbook book, Style s)
        {
            var cs = (HSSFCellStyle)book.CreateCellStyle();
            var font = (HSSFFont)book.CreateFont();
            font.FontName = s.Font.Name;
            font.FontHeightInPoints = s.Font.Size;
            font.IsBold = s.Font.IsBold;
            font.IsItalic = s.Font.IsItalic;
            font.Underline = s.Font.Underline == FontUnderlineType.Single ? NPOI.SS.UserModel.FontUnderlineType.Single : NPOI.SS.UserModel.FontUnderlineType.None;
            font.Color = NearestColor(book, s.Font.Color);
            cs.SetFont(font);
            cs.Alignment = s.HorizontalAlignment == TextAlignmentType.Left ? HorizontalAlignment.Left
                : s.HorizontalAlignment == TextAlignmentType.Center ? HorizontalAlignment.Center
                : s.HorizontalAlignment == TextAlignmentType.Right ? HorizontalAlignment.Right
                : s.HorizontalAlignment == TextAlignmentType.Justify ? HorizontalAlignment.Justify
                : HorizontalAlignment.General;
            cs.VerticalAlignment = s.VerticalAlignment == TextAlignmentType.Top ? VerticalAlignment.Top
                : s.VerticalAlignment == TextAlignmentType.Center ? VerticalAlignment.Center
                : s.VerticalAlignment == TextAlignmentType.Justify ? VerticalAlignment.Justify
                : VerticalAlignment.Bottom;
            cs.DataFormat = (short)s.Number;
            cs.BorderLeft = ToNpoi(s.Borders[BorderType.LeftBorder].LineStyle);
            cs.BorderRight = ToNpoi(s.Borders[BorderType.RightBorder].LineStyle);
            cs.BorderTop = ToNpoi(s.Borders[BorderType.TopBorder].LineStyle);
            cs.BorderBottom = ToNpoi(s.Borders[BorderType.BottomBorder].LineStyle);
            cs.LeftBorderColor = NearestColor(book, s.Borders[BorderType.LeftBorder].Color);
            cs.RightBorderColor = NearestColor(book, s.Borders[BorderType.RightBorder].Color);
            cs.TopBorderColor = NearestColor(book, s.Borders[BorderType.TopBorder].Color);
            cs.BottomBorderColor = NearestColor(book, s.Borders[BorderType.BottomBorder].Color);
            return cs;
        }

        static NPOI.SS.UserModel.BorderStyle ToNpoi(CellBorderType t)
        {
            return t == CellBorderType.Thin ? NPOI.SS.UserModel.BorderStyle.Thin
                : t == CellBorderType.Medium ? NPOI.SS.UserModel.BorderStyle.Medium
                : t == CellBorderType.Thick ? NPOI.SS.UserModel.BorderStyle.Thick
                : NPOI.SS.UserModel.BorderStyle.None;
        }

        static short NearestColor(HSSFWorkbook book, Color c)
        {
            var found = book.GetCustomPalette().FindSimilarColor(c.R, c.G, c.B);
            return found != null ? found.Indexed : HSSFColor.Black.Index;
        }
    }
}
