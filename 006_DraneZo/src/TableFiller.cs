/*
 * Writes values into table cells, one value per cell. FillTable starts at a given row and column,
 * moves right, and wraps to a new row at the table's column count, adding rows and cells as
 * needed. The DataTable and DataView entry points validate their arguments and flatten the chosen
 * rows and columns into a row-major array. Each row of that array is padded to the width from the
 * start column to the right edge. They then call FillTable without wrapping to the first column,
 * so each data row lines up under the start column.
 */
using System;
using System.Data;
using DraneZo;
using DraneZo.Text;

internal sealed class TableFiller
{
    internal static void FillTable(object[] values, Table table, int row, int column, bool wrapToFirstColumn, bool asHtml)
    {
        // The 1, 1 values only satisfy the non-negative limit checks. An empty values array
        // passes, and only the starting cell is ensured.
        ValidateArguments(values, 1, 1, table, row, column);
        // Creates missing rows up to row, each with the table's column count of cells, and makes
        // sure the start row has a cell at column.
        EnsureRow(table, row, column);
        int currentColumn = column;
        int currentRow = row;
        Cell cell = table.Rows[row].Cells[column];
        for (int index = 0; index < values.Length; index++)
        {
            // A null value becomes an empty string, so it still takes up a cell.
            string text = values[index] == null ? string.Empty : values[index].ToString();
            BaseParagraph paragraph;
            if (asHtml)
            {
                paragraph = new HtmlFragment(text);
            }
            else
            {
                paragraph = new TextFragment(text);
            }
            // The fragment is appended, so any content already in the cell is kept.
            cell.Paragraphs.Add(paragraph);
            // Stopping before advancing keeps the last value from creating an extra row or cell.
            if (index == values.Length - 1)
            {
                break;
            }
            currentColumn++;
            // Example with 3 columns, start (0, 1) and four values: without wrapping they fill
            // (0,1), (0,2), (1,1), (1,2); with wrapToFirstColumn they fill (0,1), (0,2), (1,0),
            // (1,1).
            if (currentColumn == table.GetColumnCount())
            {
                currentRow++;
                if (table.Rows.Count <= currentRow)
                {
                    table.Rows.Add();
                }
                currentColumn = wrapToFirstColumn ? 0 : column;
            }
            Row tableRow = table.Rows[currentRow];
            // The row gets at least the table's column count of cells, or enough to reach
            // currentColumn if that is more.
            int cellCount = Math.Max(table.GetColumnCount(), currentColumn + 1);
            EnsureCellCount(tableRow, cellCount);
            cell = tableRow.Cells[currentColumn];
        }
    }

    private static void EnsureCellCount(Row row, int count)
    {
        // Only adds cells; a row that already has count or more cells is left as it is.
        for (int index = row.Cells.Count; index < count; index++)
        {
            row.Cells.Add();
        }
    }

    private static void EnsureRow(Table table, int row, int column)
    {
        if (table.Rows.Count <= row)
        {
            for (int index = table.Rows.Count; index <= row; index++)
            {
                EnsureCellCount(table.Rows.Add(), table.GetColumnCount());
            }
        }
        EnsureCellCount(table.Rows[row], column + 1);
    }

    internal static void FillFromDataTable(DataTable dataTable, int maxRows, int maxColumns, Table table, int row, int column, bool includeHeader, bool asHtml)
    {
        // An empty DataTable returns before any validation, so the other arguments go unchecked in
        // that case.
        if (dataTable.Rows.Count <= 0)
        {
            return;
        }
        ValidateArguments(dataTable, maxRows, maxColumns, table, row, column);
        // Width is the number of table columns from the start column to the right edge; for
        // example, 5 columns starting at 2 gives 3.
        int width = table.GetColumnCount() - column;
        FillTable(BuildValues(dataTable, maxRows, maxColumns, column, width, includeHeader), table, row, column, false, asHtml);
    }

    private static void ValidateArguments(object source, int maxRows, int maxColumns, Table table, int row, int column)
    {
        // Checks run in this order and the first failure throws a PdfException; maxRows and
        // maxColumns only need to be non-negative.
        if (source == null)
        {
            throw new PdfException(StringDecoder2.GetString(1580901867));
        }
        if (table == null)
        {
            throw new PdfException(StringDecoder2.GetString(1580901806));
        }
        if (row < 0)
        {
            throw new PdfException(StringDecoder2.GetString(1580901463) + row.ToString() + StringDecoder2.GetString(1580901403));
        }
        if (maxColumns < 0)
        {
            throw new PdfException(StringDecoder2.GetString(1580901428) + maxColumns.ToString() + StringDecoder2.GetString(1580901514));
        }
        if (maxRows < 0)
        {
            throw new PdfException(StringDecoder2.GetString(1580901532) + maxRows.ToString() + StringDecoder2.GetString(1580902225));
        }
        if (column < 0)
        {
            throw new PdfException(StringDecoder2.GetString(1580902248) + column.ToString() + StringDecoder2.GetString(1580901403));
        }
        if (table.GetColumnCount() <= 0)
        {
            int columnCount = table.GetColumnCount();
            throw new PdfException(StringDecoder2.GetString(1580902185) + columnCount.ToString() + StringDecoder2.GetString(1580902368));
        }
        // The start column must lie inside the table, so the width the callers compute is at least
        // 1.
        if (column >= table.GetColumnCount())
        {
            int lastColumn = table.GetColumnCount() - 1;
            throw new PdfException(string.Concat(
                StringDecoder2.GetString(1580902389),
                column.ToString(),
                StringDecoder2.GetString(1580901966),
                lastColumn.ToString(),
                StringDecoder2.GetString(1580902225)));
        }
    }

    internal static void FillFromDataTable(DataTable dataTable, int[] rowIndices, int[] columnIndices, Table table, int row, int column, bool includeHeader, bool asHtml)
    {
        if (dataTable.Rows.Count <= 0)
        {
            return;
        }
        // The index arrays are checked later in BuildValues, so only the source and the table
        // position are validated here.
        ValidateArguments(dataTable, 1, 1, table, row, column);
        int width = table.GetColumnCount() - column;
        FillTable(BuildValues(dataTable, rowIndices, columnIndices, width, includeHeader), table, row, column, false, asHtml);
    }

    private static object[] BuildValues(DataTable dataTable, int maxRows, int maxColumns, int firstColumn, int width, bool includeHeader)
    {
        // Takes the first maxRows rows, and the first columns up to the smallest of the
        // DataTable's column count, maxColumns and width.
        int[] rowIndices = new int[Math.Min(dataTable.Rows.Count, maxRows)];
        for (int index = 0; index < rowIndices.Length; index++)
        {
            rowIndices[index] = index;
        }
        int[] columnIndices = new int[Math.Min(Math.Min(dataTable.Columns.Count, maxColumns), width)];
        for (int index = 0; index < columnIndices.Length; index++)
        {
            columnIndices[index] = index;
        }
        return BuildValues(dataTable, rowIndices, columnIndices, width, includeHeader);
    }

    private static object[] BuildValues(DataTable dataTable, int[] rowIndices, int[] columnIndices, int width, bool includeHeader)
    {
        if (rowIndices == null)
        {
            throw new PdfException(StringDecoder2.GetString(1580902010));
        }
        if (columnIndices == null)
        {
            throw new PdfException(StringDecoder2.GetString(1580901906));
        }
        foreach (int rowIndex in rowIndices)
        {
            // Every selected row index must be below the DataTable's row count, and every column
            // index below its column count.
            if (rowIndex >= dataTable.Rows.Count)
            {
                throw new PdfException(StringDecoder2.GetString(1580902087) + rowIndex.ToString() + StringDecoder2.GetString(1580902225));
            }
        }
        foreach (int columnIndex in columnIndices)
        {
            if (columnIndex >= dataTable.Columns.Count)
            {
                throw new PdfException(StringDecoder2.GetString(1580902023) + columnIndex.ToString() + StringDecoder2.GetString(1580901514));
            }
        }
        // Selecting more columns than fit between the start column and the right edge is an error;
        // the columns are not wrapped.
        if (columnIndices.Length > width)
        {
            throw new PdfException(StringDecoder2.GetString(1580900672) + columnIndices.Length.ToString() + StringDecoder2.GetString(1580900615) + width.ToString() + StringDecoder2.GetString(1580900651));
        }

        // Each output row is exactly width values long. For example, width 3 with two selected
        // columns and a header gives [caption, caption, empty], then [a, b, empty] for each data
        // row.
        object[] values = new object[((includeHeader ? 1 : 0) + rowIndices.Length) * width];
        int position = 0;
        if (includeHeader)
        {
            for (int index = 0; index < columnIndices.Length; index++)
            {
                values[position++] = dataTable.Columns[columnIndices[index]].Caption;
            }
            for (int index = columnIndices.Length; index < width; index++)
            {
                values[position++] = string.Empty;
            }
        }
        for (int rowIndex = 0; rowIndex < rowIndices.Length; rowIndex++)
        {
            for (int columnIndex = 0; columnIndex < columnIndices.Length; columnIndex++)
            {
                values[position++] = dataTable.Rows[rowIndices[rowIndex]][columnIndices[columnIndex]];
            }
            for (int index = columnIndices.Length; index < width; index++)
            {
                values[position++] = string.Empty;
            }
        }
        return values;
    }

    internal static void FillFromDataView(DataView dataView, int maxRows, int maxColumns, Table table, int row, int column, bool includeHeader)
    {
        // The view itself is validated, then copied with ToTable so its filter and sort shape the
        // rows; the text is never treated as HTML.
        ValidateArguments(dataView, maxRows, maxColumns, table, row, column);
        FillFromDataTable(dataView.ToTable(), maxRows, maxColumns, table, row, column, includeHeader, false);
    }
}
