using System;
using System.Data;
using DraneZo;
using DraneZo.Text;

/// <summary>
/// Table Helper.
/// </summary>
internal sealed class TableFiller
{
    /// <summary>
    /// Method to fill table values according to fill direction.
    /// </summary>
    /// <param name="values">Values.</param>
    /// <param name="tab">Table.</param>
    /// <param name="row">Row.</param>
    /// <param name="column">Column.</param>
    /// <param name="DivideIntoRows">Whether fill should be orthogonal.</param>
    /// <param name="ParseHtmlTags">Whether HTML tags should be parsed or not.</param>
    internal static void FillTable(object[] values, Table tab, int row, int column, bool DivideIntoRows, bool ParseHtmlTags)
    {
        // maxRow and maxColumn are passed as 1, so only the null, negative-index and column-range
        // checks apply.
        TableFiller.ValidateArguments(values, 1, 1, tab, row, column);
        // Creates rows up to row and cells up to column, so the starting cell exists before it is
        // read.
        TableFiller.EnsureRows(tab, row, column);
        int _y = column;
        int _x = row;
        BaseParagraph paragraph = null;
        Cell c = tab.Rows[row].Cells[column];
        // Each value becomes one paragraph in its own cell, filled left to right from (row,
        // column). A null value becomes an empty string.
        for (int i = 0; i < values.Length; i++)
        {
            var item = values[i] == null ? String.Empty : values[i].ToString();
            paragraph = null;
            if (ParseHtmlTags)
            {
                paragraph = new HtmlFragment(item);
            }
            else
            {
                paragraph = new TextFragment(item);
            }
            c.Paragraphs.Add(paragraph);
            // move to next cell.
            if (i == values.Length - 1)
            {
                break;
            }
            _y++;
            // At the column count the cursor wraps to the next row: to column 0 when
            // DivideIntoRows is set, otherwise back to the start column. With 5 columns, start
            // column 2 and four values, the cells are (r,2), (r,3), (r,4), (r+1,2).
            if (_y == tab.hcln())
            {
                _x++;
                // add more rows, if needed.
                if (tab.Rows.Count <= _x)
                {
                    tab.Rows.Add();
                }
                _y = DivideIntoRows ? 0 : column;
            }
            var r = tab.Rows[_x];
            // Each reached row is widened to the table's column count, or to _y + 1 if that is
            // larger.
            var newSize = Math.Max(tab.hcln(), _y + 1);
            TableFiller.EnsureCells(r, newSize);
            c = r.Cells[_y];
        }
    }

    private static void EnsureCells(Row row, int newSize)
    {
        // add additional cells to the row, if needed.
        for (int i = row.Cells.Count; i < newSize; i++)
        {
            row.Cells.Add();
        }
    }

    /// <summary>
    /// Add additional cells and rows for row insert.
    /// </summary>
    /// <param name="tab">Table to be extended.</param>
    /// <param name="rowIndex">0-based index of the row.</param>
    /// <param name="colIndex">0-based index of the column.</param>
    private static void EnsureRows(Table tab, int rowIndex, int colIndex)
    {
        // New rows get the table's full column count of cells. The target row is then widened to
        // reach colIndex.
        if (tab.Rows.Count <= rowIndex)
        {
            for (int i = tab.Rows.Count; i <= rowIndex; i++)
            {
                EnsureCells(tab.Rows.Add(), tab.hcln());
            }
        }
        EnsureCells(tab.Rows[rowIndex], colIndex + 1);
    }

    /// <summary>
    /// Method to fill table from DataTable values.
    /// </summary>
    /// <param name="dataTable">DataTable.</param>
    /// <param name="maxRow">Number of rows to export.</param>
    /// <param name="maxColumn">Number of columns to export.</param>
    /// <param name="tab">Table.</param>
    /// <param name="row">Row.</param>
    /// <param name="column">Column.</param>
    /// <param name="DivideIntoRows">Whether column captions should be exported.</param>
    /// <param name="ParseHtmlTags">Whether HTML tags should be parsed or not.</param>
    internal static void FillTableFromData(DataTable dataTable, int maxRow, int maxColumn, Table tab, int row, int column, bool DivideIntoRows, bool ParseHtmlTags)
    {
        // An empty table returns before validation, so an invalid tab, row or column raises no
        // error in that case.
        if (dataTable.Rows.Count <= 0)
        {
            return;
        }
        TableFiller.ValidateArguments(dataTable, maxRow, maxColumn, tab, row, column);
        // divider is the number of cells from the start column to the row end. With 6 columns and
        // start column 2, divider is 4.
        int divider = (tab.hcln() - column);
        // DivideIntoRows is passed to BuildValues as its caption flag. FillTable always gets
        // false, so wrapped rows restart at the start column and exported columns stay aligned.
        FillTable(BuildValues(dataTable, maxRow, maxColumn, divider, DivideIntoRows), tab, row, column, false, ParseHtmlTags);
    }

    /// <summary>
    /// Method to fill table from table with specified index values. Only rows from this table are exported.
    /// </summary>
    /// <param name="dataTable">DataTable.</param>
    /// <param name="rows">Rows indices array.</param>
    /// <param name="columns">Columns indices Array.</param>
    /// <param name="tab">Table.</param>
    /// <param name="row">Row.</param>
    /// <param name="column">Column.</param>
    /// <param name="DivideIntoRows">Whether column captions should be exported.</param>
    /// <param name="ParseHtmlTags">Whether HTML tags should be parsed or not.</param>
    internal static void FillTableFromData(DataTable dataTable, int[] rows, int[] columns, Table tab, int row, int column, bool DivideIntoRows, bool ParseHtmlTags)
    {
        if (dataTable.Rows.Count <= 0)
        {
            return;
        }
        // This overload has no count limits, so 1 is passed to satisfy those checks.
        TableFiller.ValidateArguments(dataTable, 1, 1, tab, row, column);
        int divider = (tab.hcln() - column);

        FillTable(BuildValues(dataTable, rows, columns, divider, DivideIntoRows), tab, row, column, false, ParseHtmlTags);
    }

    private static void ValidateArguments(object dataTable, int maxRow, int maxColumn, Table tab, int row, int column)
    {
        if (dataTable == null) throw new PdfException(StringTable.aeqn(-566848690));
        if (tab == null) throw new PdfException(StringTable.aeqn(-566848637));
        if (row < 0) throw new PdfException(StringTable.aeqn(-566848582) + row + StringTable.aeqn(-566848514));
        if (maxColumn < 0) throw new PdfException(StringTable.aeqn(-566848999) + maxColumn + StringTable.aeqn(-566848913));
        if (maxRow < 0) throw new PdfException(StringTable.aeqn(-566848911) + maxRow + StringTable.aeqn(-566848828));
        if (column < 0) throw new PdfException(StringTable.aeqn(-566848819) + column + StringTable.aeqn(-566848514));
        if (tab.hcln() <= 0)
            throw new PdfException(StringTable.aeqn(-566848244) + tab.hcln() + StringTable.aeqn(-566848171));
        if (column >= tab.hcln())
            throw new PdfException(StringTable.aeqn(-566848168) + column.ToString() + StringTable.aeqn(-566848093) +
                                (tab.hcln() - 1) + StringTable.aeqn(-566848828));
    }

    /// <summary>
    /// Method to collect values of the first rows and columns of DataTable.
    /// </summary>
    /// <param name="dataTable">DataTable.</param>
    /// <param name="maxRow">Rows to show.</param>
    /// <param name="maxColumn">Columns to show.</param>
    /// <param name="divider">This value specifies the row divider. If the divider is 5, on the 5-th item cursor jumps to the new row.</param>
    /// <param name="orthogonal">Whether column captions should be included.</param>
    /// <returns>Values of table to fill</returns>
    private static object[] BuildValues(DataTable dataTable, int maxRow, int maxColumn, int divider, bool orthogonal)
    {
        // Takes the first min(Rows.Count, maxRow) rows in order.
        int[] rows = new int[System.Math.Min(dataTable.Rows.Count, maxRow)];
        int i;
        for (i = 0; i < rows.Length; i++)
        {
            rows[i] = i;
        }

        // Columns are also capped by divider, so the width check in the overload below never fails
        // for this path.
        int[] columns = new int[System.Math.Min(System.Math.Min(dataTable.Columns.Count, maxColumn), divider)];
        for (i = 0; i < columns.Length; i++)
        {
            columns[i] = i;
        }

        return BuildValues(dataTable, rows, columns, divider, orthogonal);
    }

    /// <summary>
    /// Method to collect values of selected rows and columns of DataTable. Only selected rows from this table are exported.
    /// </summary>
    /// <param name="dataTable">DataTable.</param>
    /// <param name="rows">Rows indices array.</param>
    /// <param name="columns">Columns indices Array.</param>
    /// <param name="divider">This value specifies the row divider. If the divider is 5, on the 5-th item cursor jumps to the new row.</param>
    /// <param name="orthogonal">Whether column captions should be included.</param>
    /// <returns>Values of table to fill</returns>
    private static object[] BuildValues(DataTable dataTable, int[] rows, int[] columns, int divider, bool orthogonal)
    {
        if (rows == null)
            throw new PdfException(StringTable.aeqn(-566848033));
        if (columns == null)
            throw new PdfException(StringTable.aeqn(-566848505));

        foreach (int row in rows)
        {
            if (row >= dataTable.Rows.Count)
                throw new PdfException(StringTable.aeqn(-566848470) + row + StringTable.aeqn(-566848828));
        }
        foreach (int column in columns)
        {
            if (column >= dataTable.Columns.Count)
                throw new PdfException(StringTable.aeqn(-566848406) + column + StringTable.aeqn(-566848913));
        }
        // Rejects selecting more columns than fit between the start column and the table's last
        // column.
        if (columns.Length > divider)
        {
            throw new PdfException(StringTable.aeqn(-566848331) + divider.ToString()
                + StringTable.aeqn(-566848278) + divider.ToString() + StringTable.aeqn(-566847730));
        }
        int k = 0;
        // Every output row, including the caption row, takes exactly divider slots so FillTable's
        // wrap lines rows up. With 3 rows, 2 columns, divider 4 and captions, there are (1 + 3) *
        // 4 = 16 values, and the last 2 of each group of 4 are empty.
        var values = new object[((orthogonal ? 1 : 0) + rows.Length) * divider];
        if (orthogonal)
        {
            for (int c = 0; c < columns.Length; c++)
            {
                var index = columns[c];
                values[k++] = dataTable.Columns[index].Caption;
            }
            for (int c = columns.Length; c < divider; c++)
            {
                values[k++] = String.Empty;
            }
        }
        for (int r = 0; r < rows.Length; r++)
        {
            for (int c = 0; c < columns.Length; c++)
            {
                var index = rows[r];
                var index2 = columns[c];
                // Cell values stay objects here. FillTable turns them to text with ToString, so
                // DBNull.Value becomes an empty string.
                values[k++] = dataTable.Rows[index][index2];
            }
            // pad with empty strings if divider is less than column*columns count
            for (int c = columns.Length; c < divider; c++)
            {
                values[k++] = String.Empty;
            }
        }
        return values;
    }

    /// <summary>
    /// ExportDataView table to pdf.
    /// </summary>
    /// <param name="dataView">Table to export.</param>
    /// <param name="row">Number of rows to export.</param>
    /// <param name="column">Number of columns to export.</param>
    /// <param name="tab">Pdf table object.</param>
    /// <param name="tableRow">Start row.</param>
    /// <param name="tableColumn">Start column.</param>
    /// <param name="Ishtmltagsupported">Specifies whether column captions are exported.</param>
    internal static void FillTableFromView(DataView dataView, int row, int column, Table tab, int tableRow, int tableColumn, bool Ishtmltagsupported)
    {
        // The view itself is validated first. ToTable then copies only the rows the view exposes,
        // in its sort order.
        TableFiller.ValidateArguments(dataView, row, column, tab, tableRow, tableColumn);
        // Ishtmltagsupported is passed as the caption flag, and HTML parsing is always off for
        // views.
        TableFiller.FillTableFromData(dataView.ToTable(), row, column, tab, tableRow, tableColumn, Ishtmltagsupported, false);
    }
}
