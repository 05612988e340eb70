/*
 * Turns each source into one flat array of values. Its row width is the space from the start
 * column to the table's right edge, padded with empty strings. Because FillCells wraps back to the
 * start column, each source row lands on one table row. A data grid becomes a DataTable of cell
 * texts and a data view becomes a copied DataTable, and both then follow the data-table path.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using DraneZo;
using DraneZo.Text;

/// <summary>
/// Fills DraneZo tables from arrays, data tables, views and grids. Every path ends in FillCells,
/// which adds one paragraph per value and adds rows and cells as needed.
/// </summary>
internal sealed class TableWriter2
{
    /// <summary>
    /// Inserts a series of values into a table as text. 
    /// </summary>
    /// <param name="strings">Values that should be inserted into the table.</param>
    /// <param name="table">Table in which we'll insert the values.</param>
    /// <param name="rowIndex">Row index of the row that we'll be starting our sequence from.</param>
    /// <param name="colIndex">Column index of the column that we'll be starting our sequence from.</param>
    /// <param name="continueOnNextRow">If this value is set to true, each following row is filled from its first column; otherwise from the starting column.</param>
    /// <param name="asHtmlString">If a string should include any HTML code set this value to true so it is inserted as an HTML fragment.</param>
    internal static void FillCells(object[] strings, DraneZo.Table table, int rowIndex, int colIndex, bool continueOnNextRow, bool asHtmlString)
    {
        // Passes 1 for both count limits, since a plain array has none. EnsureRow makes sure the
        // start row and start cell exist before the first write.
        ValidateArguments(strings, 1, 1, table, rowIndex, colIndex);
        EnsureRow(table, rowIndex, colIndex);

        int column = colIndex;
        int index;
        int row = rowIndex;
        DraneZo.BaseParagraph baseParagraph;
        DraneZo.Cell cell = table.Rows[rowIndex].Cells[colIndex];
        for (index = 0; index < strings.Length; index++)
        {
            // A null value becomes an empty paragraph rather than being skipped, so later values
            // keep their positions.
            string text = ((strings[index] == null) ? string.Empty : strings[index].ToString());
            baseParagraph = null;
            if (asHtmlString)
            {
                baseParagraph = new DraneZo.HtmlFragment(text);
            }
            else
            {
                baseParagraph = new DraneZo.Text.TextFragment(text);
            }
            cell.Paragraphs.Add(baseParagraph);
            // Stopping after the last value keeps the loop from adding a row or cell that would
            // stay empty.
            if (index == strings.Length - 1)
            {
                break;
            }
            column++;
            // Reaching the column count wraps to the next row, adding it if missing, and restarts
            // at column 0 or at colIndex. Example: with 3 columns, start (0,1) and four values,
            // false places them at (0,1), (0,2), (1,1), (1,2); true places them at (0,1), (0,2),
            // (1,0), (1,1).
            if (column == table.CalculateColumnCount())
            {
                row++;
                if (table.Rows.Count <= row)
                {
                    table.Rows.Add();
                }
                column = (continueOnNextRow ? 0 : colIndex);
            }
            DraneZo.Row currentRow = table.Rows[row];
            // Rows can have fewer cells than the column count, so the row is padded to at least
            // that count before the cell is taken.
            int cellCount = Math.Max(table.CalculateColumnCount(), column + 1);
            EnsureCellCount(currentRow, cellCount);
            cell = currentRow.Cells[column];
        }
    }

    private static void EnsureCellCount(Row row, int cellCount)
    {
        for (int i = row.Cells.Count; i < cellCount; i++)
        {
            row.Cells.Add();
        }
    }

    /// <summary>
    /// Missing rows up to rowIndex are added with a full set of cells, and the target row is padded
    /// to reach columnIndex.
    /// </summary>
    private static void EnsureRow(DraneZo.Table table, int rowIndex, int columnIndex)
    {
        if (table.Rows.Count <= rowIndex)
        {
            for (int i = table.Rows.Count; i <= rowIndex; i++)
            {
                EnsureCellCount(table.Rows.Add(), table.CalculateColumnCount());
            }
        }

        EnsureCellCount(table.Rows[rowIndex], columnIndex + 1);
    }

    internal static void FillFromDataTable(System.Data.DataTable dataTable, int maxRows, int maxColumns, DraneZo.Table table, int rowIndex, int columnIndex, bool includeColumnNames, bool isHtml)
    {
        // An empty data table returns before validation, so bad table or index arguments go
        // unreported in that case.
        if (dataTable.Rows.Count <= 0)
        {
            return;
        }

        ValidateArguments(dataTable, maxRows, maxColumns, table, rowIndex, columnIndex);
        // Width from the start column to the right edge: 5 columns with start column 2 give 3.
        // Each source row fills exactly this width.
        int availableColumns = table.CalculateColumnCount() - columnIndex;
        FillCells(BuildCellValues(dataTable, maxRows, maxColumns, columnIndex, availableColumns, includeColumnNames), table, rowIndex, columnIndex, continueOnNextRow: false, isHtml);
    }

    /// <summary>
    /// Error texts come from StringTable5 with the offending value inserted. The table must have at
    /// least one column, and the column index must be below its column count.
    /// </summary>
    private static void ValidateArguments(object source, int maxRows, int maxColumns, DraneZo.Table table, int rowIndex, int columnIndex)
    {
        if (source == null)
        {
            throw new PdfException(StringTable5.Lookup(-844440332));
        }

        if (table == null)
        {
            throw new PdfException(StringTable5.Lookup(-844440393));
        }

        if (rowIndex < 0)
        {
            throw new PdfException(StringTable5.Lookup(-844440224) + rowIndex.ToString() + StringTable5.Lookup(-844440284));
        }

        if (maxColumns < 0)
        {
            throw new PdfException(StringTable5.Lookup(-844440127) + maxColumns.ToString() + StringTable5.Lookup(-844440173));
        }

        if (maxRows < 0)
        {
            throw new PdfException(StringTable5.Lookup(-844440167) + maxRows.ToString() + StringTable5.Lookup(-844439954));
        }

        if (columnIndex < 0)
        {
            throw new PdfException(StringTable5.Lookup(-844439947) + columnIndex.ToString() + StringTable5.Lookup(-844440284));
        }

        if (table.CalculateColumnCount() <= 0)
        {
            throw new PdfException(StringTable5.Lookup(-844440010) + table.CalculateColumnCount().ToString() + StringTable5.Lookup(-844439811));
        }

        if (columnIndex >= table.CalculateColumnCount())
        {
            throw new PdfException(StringTable5.Lookup(-844439934) + columnIndex.ToString() + StringTable5.Lookup(-844439721) + (table.CalculateColumnCount() - 1).ToString() + StringTable5.Lookup(-844439954));
        }
    }

    internal static void FillFromDataGrid(DataGrid dataGrid, int maxRows, int maxColumns, DraneZo.Table table, int rowIndex, int columnIndex)
    {
        if (dataGrid.Items.Count <= 0)
        {
            return;
        }

        ValidateArguments(dataGrid, maxRows, maxColumns, table, rowIndex, columnIndex);
        // Columns are limited by the first grid item's cell count, maxColumns and the width left
        // in the table, and rows are limited by maxRows. Example: 6 cells, maxColumns 4, a
        // 5-column table and start column 2 give 3 columns.
        int columnCount = Math.Min(Math.Min(dataGrid.Items[0].Cells.Count, maxColumns), table.CalculateColumnCount() - columnIndex);
        int rowCount = Math.Min(dataGrid.Items.Count, maxRows);
        FillFromDataTable(ToDataTable(dataGrid, columnCount, rowCount), rowCount, columnCount, table, rowIndex, columnIndex, includeColumnNames: false, isHtml: false);
    }

    private static System.Data.DataTable ToDataTable(DataGrid dataGrid, int columnCount, int rowCount)
    {
        // Columns are unnamed, which is why the data-table path is called without column names;
        // each value is a cell's Text.
        System.Data.DataTable dataTable = new System.Data.DataTable();
        for (int i = 0; i < columnCount; i++)
        {
            dataTable.Columns.Add();
        }

        for (int i = 0; i < rowCount; i++)
        {
            object[] array = new object[columnCount];
            for (int j = 0; j < columnCount; j++)
            {
                array[j] = dataGrid.Items[i].Cells[j].Text;
            }

            dataTable.Rows.Add(array);
        }

        return dataTable;
    }

    internal static void FillFromDataTable(System.Data.DataTable dataTable, int[] rows, int[] columns, DraneZo.Table table, int rowIndex, int columnIndex, bool includeColumnNames, bool isHtml)
    {
        if (dataTable.Rows.Count <= 0)
        {
            return;
        }

        // The 1 and 1 satisfy the count checks, while the given row and column lists set the
        // actual limits.
        ValidateArguments(dataTable, 1, 1, table, rowIndex, columnIndex);
        int availableColumns = table.CalculateColumnCount() - columnIndex;
        FillCells(BuildCellValues(dataTable, rows, columns, availableColumns, includeColumnNames), table, rowIndex, columnIndex, continueOnNextRow: false, isHtml);
    }

    private static object[] BuildCellValues(System.Data.DataTable dataTable, int maxRows, int maxColumns, int columnIndex, int availableColumns, bool includeColumnNames)
    {
        // Selects the first rows and columns in order, so 10 data rows with maxRows 3 give rows 0,
        // 1 and 2. Columns are also capped by the available width.
        int[] rows = new int[Math.Min(dataTable.Rows.Count, maxRows)];
        for (int i = 0; i < rows.Length; i++)
        {
            rows[i] = i;
        }

        int[] columns = new int[Math.Min(Math.Min(dataTable.Columns.Count, maxColumns), availableColumns)];
        for (int j = 0; j < columns.Length; j++)
        {
            columns[j] = j;
        }

        return BuildCellValues(dataTable, rows, columns, availableColumns, includeColumnNames);
    }

    private static object[] BuildCellValues(System.Data.DataTable dataTable, int[] rows, int[] columns, int width, bool includeColumnNames)
    {
        if (rows == null)
        {
            throw new PdfException(StringTable5.Lookup(-844439805));
        }

        if (columns == null)
        {
            throw new PdfException(StringTable5.Lookup(-844439765));
        }

        // Each listed index must be below the data table's row or column count.
        foreach (int row in rows)
        {
            if (row >= dataTable.Rows.Count)
            {
                throw new PdfException(StringTable5.Lookup(-844439600) + row.ToString() + StringTable5.Lookup(-844439954));
            }
        }

        foreach (int column in columns)
        {
            if (column >= dataTable.Columns.Count)
            {
                throw new PdfException(StringTable5.Lookup(-844439664) + column.ToString() + StringTable5.Lookup(-844440173));
            }
        }

        // More columns than width would overrun one table row and break the
        // one-source-row-per-table-row alignment.
        if (columns.Length > width)
        {
            throw new PdfException(StringTable5.Lookup(-844441507) + columns.Length.ToString() + StringTable5.Lookup(-844441584) + width.ToString() + StringTable5.Lookup(-844441548));
        }

        // Each output row, including the optional caption row, has exactly width entries: the
        // selected values first, then empty strings. Example: width 4, columns [2, 0], two rows
        // and captions give 12 values: caption 2, caption 0, two blanks, then row 0's columns 2
        // and 0 and two blanks, and so on.
        object[] values = new object[((includeColumnNames ? 1 : 0) + rows.Length) * width];
        int position = 0;
        if (includeColumnNames)
        {
            for (int j = 0; j < columns.Length; j++)
            {
                int column = columns[j];
                values[position++] = dataTable.Columns[column].Caption;
            }

            for (int k = columns.Length; k < width; k++)
            {
                values[position++] = string.Empty;
            }
        }

        for (int l = 0; l < rows.Length; l++)
        {
            for (int m = 0; m < columns.Length; m++)
            {
                int row = rows[l];
                int column = columns[m];
                values[position++] = dataTable.Rows[row][column];
            }

            for (int n = columns.Length; n < width; n++)
            {
                values[position++] = string.Empty;
            }
        }

        return values;
    }

    internal static void FillFromDataView(System.Data.DataView dataView, int maxRows, int maxColumns, DraneZo.Table table, int rowIndex, int columnIndex, bool includeColumnNames)
    {
        ValidateArguments(dataView, maxRows, maxColumns, table, rowIndex, columnIndex);
        // ToTable copies the view's rows, in the view's order and filter, into a new DataTable.
        // HTML is not used for views.
        FillFromDataTable(dataView.ToTable(), maxRows, maxColumns, table, rowIndex, columnIndex, includeColumnNames, isHtml: false);
    }
}
