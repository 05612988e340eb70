// Stand-in for the web grid control's sheet model (Aspose.Excel.Web.Data, not served): sheets of
// cells with text and a TableItemStyle, column widths, import of .xls/.xlsx files and of a
// DataView, and saving as .xls. Files are read and written with NPOI.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Web.UI.WebControls;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

namespace Aspose.Excel.Web.Data
{
    public class WebCell
    {
        internal WebCell()
        {
            StringValue = string.Empty;
            Style = new TableItemStyle();
        }

        public string StringValue { get; set; }

        public TableItemStyle Style { get; private set; }
    }

    public class WebCells
    {
        internal readonly SortedDictionary<long, WebCell> Items = new SortedDictionary<long, WebCell>();
        internal readonly SortedDictionary<int, Unit> Widths = new SortedDictionary<int, Unit>();

        internal static long Key(int row, int column)
        {
            return ((long)row << 16) | (uint)column;
        }

        /// <summary>The cell at (row, column), counted from 0; made on first use.</summary>
        public WebCell this[int row, int column]
        {
            get
            {
                if (row < 0 || column < 0 || column > 0xFFFF)
                {
                    throw new ArgumentOutOfRangeException(row < 0 ? "row" : "column");
                }
                WebCell cell;
                if (!Items.TryGetValue(Key(row, column), out cell))
                {
                    cell = new WebCell();
                    Items[Key(row, column)] = cell;
                }
                return cell;
            }
        }

        /// <summary>Number of rows in use (last used row + 1).</summary>
        public int MaxRow
        {
            get
            {
                int max = 0;
                foreach (long key in Items.Keys) max = Math.Max(max, (int)(key >> 16) + 1);
                return max;
            }
        }

        /// <summary>Number of columns in use (last used column + 1).</summary>
        public int MaxColumn
        {
            get
            {
                int max = 0;
                foreach (long key in Items.Keys) max = Math.Max(max, (int)(key & 0xFFFF) + 1);
                foreach (int column in Widths.Keys) max = Math.Max(max, column + 1);
                return max;
            }
        }

        public void SetColumnWidth(int column, Unit width)
        {
            Widths[column] = width;
        }

        public Unit GetColumnWidth(int column)
        {
            Unit width;
            return Widths.TryGetValue(column, out width) ? width : Unit.Empty;
        }
    }

    public class WebWorksheet
    {
        internal WebWorksheet(string name)
        {
            Name = name;
            Cells = new WebCells();
        }

        public string Name { get; set; }

        public WebCells Cells { get; private set; }
    }

    public class WebWorksheets : IEnumerable
    {
        internal readonly List<WebWorksheet> Items = new List<WebWorksheet>();

        public int Count
        {
            get { return Items.Count; }
        }

        public WebWorksheet this[int index]
        {
            get { return Items[index]; }
        }

        public void Clear()
        {
            Items.Clear();
        }

        /// <summary>Adds an empty sheet and returns its index.</summary>
        public int Add()
        {
            Items.Add(new WebWorksheet("Sheet" + (Items.Count + 1)));
            return Items.Count - 1;
        }

        /// <summary>Adds the sheets of an .xls or .xlsx file: cell texts, bold and column widths.</summary>
        public void ImportExcelFile(string fileName)
        {
            IWorkbook workbook;
            using (FileStream stream = File.OpenRead(fileName))
            {
                workbook = WorkbookFactory.Create(stream);
            }
            DataFormatter formatter = new DataFormatter();
            for (int s = 0; s < workbook.NumberOfSheets; s++)
            {
                ISheet sheet = workbook.GetSheetAt(s);
                WebWorksheet web = new WebWorksheet(sheet.SheetName);
                int columns = 0;
                for (int r = sheet.FirstRowNum; r <= sheet.LastRowNum; r++)
                {
                    IRow row = sheet.GetRow(r);
                    if (row == null) continue;
                    columns = Math.Max(columns, row.LastCellNum);
                    foreach (ICell cell in row.Cells)
                    {
                        WebCell target = web.Cells[r, cell.ColumnIndex];
                        target.StringValue = formatter.FormatCellValue(cell);
                        target.Style.Font.Bold = workbook.GetFontAt(cell.CellStyle.FontIndex).IsBold;
                    }
                }
                for (int c = 0; c < columns; c++)
                {
                    web.Cells.SetColumnWidth(c, new Unit(Math.Round(sheet.GetColumnWidthInPixels(c) * 0.75), UnitType.Point));
                }
                Items.Add(web);
            }
        }

        /// <summary>Adds a sheet named after the view's table: a header row of column names, then one row per record.</summary>
        public void ImportDataView(DataView dataView, TableItemStyle headerStyle, TableItemStyle itemStyle)
        {
            WebWorksheet sheet = new WebWorksheet(string.IsNullOrEmpty(dataView.Table.TableName) ? "Sheet" + (Items.Count + 1) : dataView.Table.TableName);
            DataColumnCollection columns = dataView.Table.Columns;
            for (int c = 0; c < columns.Count; c++)
            {
                WebCell cell = sheet.Cells[0, c];
                cell.StringValue = columns[c].ColumnName;
                if (headerStyle != null) cell.Style.CopyFrom(headerStyle); else cell.Style.Font.Bold = true;
            }
            for (int r = 0; r < dataView.Count; r++)
            {
                for (int c = 0; c < columns.Count; c++)
                {
                    WebCell cell = sheet.Cells[r + 1, c];
                    cell.StringValue = Convert.ToString(dataView[r][c]);
                    if (itemStyle != null) cell.Style.CopyFrom(itemStyle);
                }
            }
            Items.Add(sheet);
        }

        /// <summary>Writes all sheets as an .xls workbook with texts, bold, colours, alignment and widths.</summary>
        public void SaveToExcelFile(string fileName)
        {
            HSSFWorkbook workbook = new HSSFWorkbook();
            Dictionary<string, ICellStyle> styles = new Dictionary<string, ICellStyle>();
            foreach (WebWorksheet web in Items)
            {
                ISheet sheet = workbook.CreateSheet(web.Name);
                foreach (KeyValuePair<long, WebCell> item in web.Cells.Items)
                {
                    int r = (int)(item.Key >> 16), c = (int)(item.Key & 0xFFFF);
                    IRow row = sheet.GetRow(r) ?? sheet.CreateRow(r);
                    ICell cell = row.CreateCell(c);
                    cell.SetCellValue(item.Value.StringValue);
                    cell.CellStyle = StyleFor(workbook, styles, item.Value.Style);
                }
                foreach (KeyValuePair<int, Unit> width in web.Cells.Widths)
                {
                    sheet.SetColumnWidth(width.Key, (int)Math.Min(255 * 256, width.Value.Value / 0.75 / 7 * 256));
                }
            }
            using (FileStream stream = File.Create(fileName))
            {
                workbook.Write(stream);
            }
        }

        private static ICellStyle StyleFor(HSSFWorkbook workbook, Dictionary<string, ICellStyle> styles, TableItemStyle style)
        {
            string key = style.Font.Bold + "|" + style.ForeColor.ToArgb() + "|" + style.BackColor.ToArgb() + "|" + style.HorizontalAlign;
            ICellStyle cellStyle;
            if (styles.TryGetValue(key, out cellStyle)) return cellStyle;
            cellStyle = workbook.CreateCellStyle();
            IFont font = workbook.CreateFont();
            font.IsBold = style.Font.Bold;
            if (!style.ForeColor.IsEmpty) font.Color = workbook.GetCustomPalette().FindSimilarColor(style.ForeColor.R, style.ForeColor.G, style.ForeColor.B).Indexed;
            cellStyle.SetFont(font);
            if (!style.BackColor.IsEmpty)
            {
                cellStyle.FillForegroundColor = workbook.GetCustomPalette().FindSimilarColor(style.BackColor.R, style.BackColor.G, style.BackColor.B).Indexed;
                cellStyle.FillPattern = FillPattern.SolidForeground;
            }
            switch (style.HorizontalAlign)
            {
                case HorizontalAlign.Center: cellStyle.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Center; break;
                case HorizontalAlign.Right: cellStyle.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Right; break;
                case HorizontalAlign.Left: cellStyle.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Left; break;
            }
            styles[key] = cellStyle;
            return cellStyle;
        }

        public IEnumerator GetEnumerator()
        {
            return Items.GetEnumerator();
        }

        /// <summary>The sheets as plain data, for the control's view state.</summary>
        internal object[] Save()
        {
            List<object> sheets = new List<object>();
            foreach (WebWorksheet sheet in Items)
            {
                List<object> cells = new List<object>();
                foreach (KeyValuePair<long, WebCell> item in sheet.Cells.Items)
                {
                    TableItemStyle s = item.Value.Style;
                    cells.Add(new object[] { item.Key, item.Value.StringValue, s.Font.Bold, s.ForeColor.IsEmpty ? 0 : s.ForeColor.ToArgb(), s.BackColor.IsEmpty ? 0 : s.BackColor.ToArgb(), (int)s.HorizontalAlign });
                }
                List<object> widths = new List<object>();
                foreach (KeyValuePair<int, Unit> width in sheet.Cells.Widths) widths.Add(new object[] { width.Key, width.Value.ToString() });
                sheets.Add(new object[] { sheet.Name, cells.ToArray(), widths.ToArray() });
            }
            return sheets.ToArray();
        }

        internal void Load(object[] state)
        {
            Items.Clear();
            foreach (object[] sheetState in state)
            {
                WebWorksheet sheet = new WebWorksheet((string)sheetState[0]);
                foreach (object[] c in (object[])sheetState[1])
                {
                    WebCell cell = new WebCell { StringValue = (string)c[1] };
                    cell.Style.Font.Bold = (bool)c[2];
                    if ((int)c[3] != 0) cell.Style.ForeColor = Color.FromArgb((int)c[3]);
                    if ((int)c[4] != 0) cell.Style.BackColor = Color.FromArgb((int)c[4]);
                    cell.Style.HorizontalAlign = (HorizontalAlign)(int)c[5];
                    sheet.Cells.Items[(long)c[0]] = cell;
                }
                foreach (object[] w in (object[])sheetState[2]) sheet.Cells.Widths[(int)w[0]] = Unit.Parse((string)w[1], System.Globalization.CultureInfo.InvariantCulture);
                Items.Add(sheet);
            }
        }
    }
}
