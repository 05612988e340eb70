/*
 * Copies values into a table's cells as one text or HTML paragraph per value, flowing left to
 * right and wrapping onto new rows. FillTable does the placement and creates rows and cells as
 * needed. The data-table and data-view entry points validate first, then flatten the selected rows
 * and columns into one array padded to the table width and hand it to FillTable. ValidateArguments
 * raises PdfException on null inputs, negative positions or limits, and a start column outside the
 * table.
 */
using System.Data;
using DraneZo;

internal sealed class TableFiller
{
    internal static void FillTable(object[] values, Table table, int fromRow, int fromCell, bool horizontal, bool isHtml)
    {
        ValidateArguments(values, 1, 1, table, fromRow, fromCell);
        EnsureRow(table, fromRow, fromCell);
        int num = fromCell;
        int row = fromRow;
        Cell cell = table.Rows[fromRow].Cells[fromCell];
        // Null values become empty strings. The loop stops right after placing the last value, so
        // no extra row or cell is created past the data.
        for (int i = 0; i < values.Length; i++)
        {
            string text = (values[i] != null) ? values[i].ToString() : string.Empty;
            BaseParagraph baseParagraph = null;
            if (isHtml)
            {
                baseParagraph = new HtmlFragment(text);
            }
            else
            {
                baseParagraph = new DraneZo.Text.TextFragment(text);
            }
            cell.Paragraphs.Add(baseParagraph);
            if (i == values.Length - 1)
            {
                break;
            }

            num++;
            // With 3 columns and fromCell 1, five values land in columns 1 and 2, then 1 and 2 of
            // the next row, then 1; with horizontal true, each new row starts at column 0 instead.
            if (num == table.GetColumnCount())
            {
                row++;
                if (table.Rows.Count <= row)
                {
                    table.Rows.Add();
                }

                num = (horizontal ? 0 : fromCell);
            }

            Row row2 = table.Rows[row];
            // Pads the target row to at least the table's column count, so the next cell index
            // always exists.
            int columnCount = System.Math.Max(table.GetColumnCount(), num + 1);
            EnsureCells(row2, columnCount);
            cell = row2.Cells[num];
        }
    }

    private static void EnsureCells(Row row, int columnCount)
    {
        for (int i = row.Cells.Count; i < columnCount; i++)
        {
            row.Cells.Add();
        }
    }

    /// <summary>
    /// An existing row is padded to maxCell + 1 cells. Otherwise rows are appended up to maxRow,
    /// each padded to the full column count; that also covers maxCell, since it was validated to be
    /// below that count.
    /// </summary>
    private static void EnsureRow(Table table, int maxRow, int maxCell)
    {
        if (table.Rows.Count > maxRow)
        {
            EnsureCells(table.Rows[maxRow], maxCell + 1);
            return;
        }

        for (int i = table.Rows.Count; i <= maxRow; i++)
        {
            EnsureCells(table.Rows.Add(), table.GetColumnCount());
        }
    }

    internal static void FillFromDataTable(System.Data.DataTable dataSource, int maxRows, int maxCells, Table table, int fromRow, int fromCell, bool horizontal, bool isHtml)
    {
        // An empty source does nothing, not even validation. num is the number of columns from
        // fromCell to the end of the table; for example, 5 columns with fromCell 2 give 3.
        if (dataSource.Rows.Count > 0)
        {
            ValidateArguments(dataSource, maxRows, maxCells, table, fromRow, fromCell);
            int num = table.GetColumnCount() - fromCell;
            // The horizontal flag is passed on as the caption switch. FillTable always gets
            // horizontal false here, so every padded group of values starts again at fromCell.
            FillTable(CollectValues(dataSource, maxRows, maxCells, fromCell, num, horizontal), table, fromRow, fromCell, false, isHtml);
        }
    }

    private static void ValidateArguments(object values, int maxRows, int maxCells, Table table, int fromRow, int fromCell)
    {
        if (values == null)
        {
            throw new PdfException(StringTable2.GetString(734017300));
        }

        if (table == null)
        {
            throw new PdfException(StringTable2.GetString(734016723));
        }

        if (fromRow < 0)
        {
            throw new PdfException(StringTable2.GetString(734016744) + fromRow + StringTable2.GetString(734016676));
        }

        if (maxCells < 0)
        {
            throw new PdfException(StringTable2.GetString(734016585) + maxCells + StringTable2.GetString(734016567));
        }

        if (maxRows < 0)
        {
            throw new PdfException(StringTable2.GetString(734016545) + maxRows + StringTable2.GetString(734017002));
        }

        if (fromCell < 0)
        {
            throw new PdfException(StringTable2.GetString(734016917) + fromCell + StringTable2.GetString(734016676));
        }

        if (table.GetColumnCount() <= 0)
        {
            throw new PdfException(StringTable2.GetString(734016850) + table.GetColumnCount() + StringTable2.GetString(734016797));
        }

        // The message reports the highest valid column index, which is the column count minus one.
        if (fromCell >= table.GetColumnCount())
        {
            throw new PdfException(StringTable2.GetString(734016774) + fromCell + StringTable2.GetString(734014195) + (table.GetColumnCount() - 1) + StringTable2.GetString(734017002));
        }
    }

    internal static void FillFromDataTable(System.Data.DataTable dataSource, int[] rows, int[] cols, Table table, int fromRow, int fromCell, bool horizontal, bool isHtml)
    {
        if (dataSource.Rows.Count > 0)
        {
            ValidateArguments(dataSource, 1, 1, table, fromRow, fromCell);
            int num = table.GetColumnCount() - fromCell;
            FillTable(CollectValues(dataSource, rows, cols, num, horizontal), table, fromRow, fromCell, false, isHtml);
        }
    }

    private static object[] CollectValues(System.Data.DataTable dataSource, int maxRows, int maxCells, int fromCell, int columnCount, bool includeCaptions)
    {
        // Takes row indices from 0 up to the smaller of the source row count and maxRows; for
        // columns, the table width after fromCell is a third limit.
        int[] array = new int[System.Math.Min(dataSource.Rows.Count, maxRows)];
        for (int i = 0; i < array.Length; i++)
        {
            array[i] = i;
        }

        int[] array2 = new int[System.Math.Min(System.Math.Min(dataSource.Columns.Count, maxCells), columnCount)];
        for (int j = 0; j < array2.Length; j++)
        {
            array2[j] = j;
        }

        return CollectValues(dataSource, array, array2, columnCount, includeCaptions);
    }

    private static object[] CollectValues(System.Data.DataTable dataSource, int[] rows, int[] cols, int columnCount, bool includeCaptions)
    {
        if (rows == null)
        {
            throw new PdfException(StringTable2.GetString(734014087));
        }

        if (cols == null)
        {
            throw new PdfException(StringTable2.GetString(734014127));
        }

        // Each index must be below the source's row or column count. More selected columns than
        // columnCount is rejected, because one source row must fit on one table row.
        foreach (int num in rows)
        {
            if (num >= dataSource.Rows.Count)
            {
                throw new PdfException(StringTable2.GetString(734014072) + num + StringTable2.GetString(734017002));
            }
        }

        foreach (int num2 in cols)
        {
            if (num2 >= dataSource.Columns.Count)
            {
                throw new PdfException(StringTable2.GetString(734014008) + num2 + StringTable2.GetString(734016567));
            }
        }

        if (cols.Length > columnCount)
        {
            throw new PdfException(StringTable2.GetString(734014461) + cols.Length + StringTable2.GetString(734014392) + columnCount + StringTable2.GetString(734014292));
        }

        // Each output row holds exactly columnCount values, with the selected columns first and
        // then empty strings, so FillTable's wrap puts each source row on its own table row. For
        // example, columnCount 3 with cols {0, 2} gives value0, value2, empty. The optional
        // caption row is laid out the same way.
        object[] values = new object[((includeCaptions ? 1 : 0) + rows.Length) * columnCount];
        int index = 0;
        if (includeCaptions)
        {
            for (int i = 0; i < cols.Length; i++)
            {
                values[index++] = dataSource.Columns[cols[i]].Caption;
            }

            for (int i = cols.Length; i < columnCount; i++)
            {
                values[index++] = string.Empty;
            }
        }

        for (int k = 0; k < rows.Length; k++)
        {
            for (int l = 0; l < cols.Length; l++)
            {
                values[index++] = dataSource.Rows[rows[k]][cols[l]];
            }

            for (int n = cols.Length; n < columnCount; n++)
            {
                values[index++] = string.Empty;
            }
        }

        return values;
    }

    internal static void FillFromDataView(DataView dataView, int maxRows, int maxCells, Table table, int fromRow, int fromCell, bool isHtml)
    {
        // Validation runs before ToTable, so a null view raises PdfException rather than failing
        // on that call.
        ValidateArguments(dataView, maxRows, maxCells, table, fromRow, fromCell);
        FillFromDataTable(dataView.ToTable(), maxRows, maxCells, table, fromRow, fromCell, isHtml, false);
    }
}
