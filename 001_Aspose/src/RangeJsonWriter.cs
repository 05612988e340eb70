/*
 * Writes the cells of one worksheet range to a TextWriter as an array of rows, followed by the
 * workbook's serialized custom properties. WriteRows first builds one prefix string per column,
 * taken from the header row when the options say there is one. It then emits each row as an object
 * whose entries are that prefix plus the cell's value. Placing commas needs the last row that will
 * produce output, which is found before the main loop when empty rows are skipped.
 * WriteWorkbookHeader runs just before the closing bracket.
 */
using Aspose.Cells;
using Aspose.Cells.Json;
using System;
using System.IO;

internal sealed class RangeJsonWriter
{
    private Range range;

    private JsonSaveOptions options;

    internal RangeJsonWriter(Range range, JsonSaveOptions options)
    {
        this.range = range;
        this.options = options;
    }

    internal void WriteRows(TextWriter writer)
    {
        CellArea cellArea = range.ToCellArea();
        // One prefix per column of the area, indexed by column minus firstColumn; columns 3 to 6
        // give four slots.
        string[] headers = new string[cellArea.EndColumn - cellArea.StartColumn + 1];
        int rowIndex = cellArea.StartRow;
        int lastRow = cellArea.EndRow;
        int firstColumn = cellArea.StartColumn;
        int lastColumn = cellArea.EndColumn;
        Cells cells = range.cellsCollection;
        string indent = options.indent;
        // A null or empty indent turns off all line breaks and becomes an empty string. Cell
        // prefixes use the indent twice.
        bool indented = !string.IsNullOrEmpty(indent);
        if (!indented)
        {
            indent = string.Empty;
        }
        string emptyRow = indent + "null";
        string cellIndent = indent + indent;
        if (options.hasHeaderRow)
        {
            // If the header row does not exist the prefixes stay null, and TextWriter.Write writes
            // nothing for a null string, so entries get no prefix.
            Row headerRow = cells.Rows.FindRow(rowIndex, true, false, false);
            if (headerRow != null)
            {
                headers = new string[cellArea.EndColumn - cellArea.StartColumn + 1];
                for (int column = firstColumn; column <= lastColumn; column++)
                {
                    Cell cell = headerRow.GetCellOrNull(column);
                    // A blank header cell gets a prefix built from the column's name, with column
                    // + 1 passed in; otherwise the escaped header text is used.
                    if (cell == null || cell.IsEmptyValue())
                    {
                        headers[column - firstColumn] = cellIndent + "{_WSC_A_:{_WSC_V_:\"" + NumberFormatter.ColumnName(column + 1) + "\"}}";
                    }
                    else
                    {
                        headers[column - firstColumn] = cellIndent + JsonWriter.EscapeString(cell.StringValue) + "{_WSC_V_:\"C\"}";
                    }
                }
            }
            // The header row itself is never written as data.
            rowIndex++;
            // With only a header row, the output is a single array of prefix-null pairs, one per
            // column, and the method returns without writing custom properties.
            if (rowIndex > lastRow)
            {
                writer.Write('[');
                if (indented)
                {
                    writer.WriteLine();
                }
                for (int column = firstColumn; column <= lastColumn; column++)
                {
                    writer.Write(headers[column - firstColumn]);
                    writer.Write("null");
                    if (column != lastColumn)
                    {
                        writer.Write(',');
                    }
                    if (indented)
                    {
                        writer.WriteLine();
                    }
                }
                writer.Write(']');
                writer.Flush();
                return;
            }
        }
        else
        {
            // Without a header row every prefix is empty, so entries are bare values.
            for (int i = 0; i < headers.Length; i++)
            {
                headers[i] = string.Empty;
            }
        }
        writer.Write('[');
        if (indented)
        {
            writer.WriteLine();
        }
        // The last row that produces an entry; trailing blank rows produce none when skipped.
        int lastWritten = lastRow;
        if (options.SkipEmptyRows)
        {
            // Scans backward from the area's last row but never past the first data row. For data
            // rows 1 to 5 with rows 4 and 5 blank, lastWritten becomes 3; if every later row is
            // blank, it ends at the first data row.
            while (lastWritten > rowIndex)
            {
                Row candidate = cells.Rows.FindRow(lastWritten, true, false, false);
                if (candidate != null && !candidate.IsBlank)
                {
                    break;
                }
                lastWritten--;
            }
        }
        for (; rowIndex <= lastRow; rowIndex++)
        {
            Row row = cells.Rows.FindRow(rowIndex, true, false, false);
            // Missing or blank rows become a bare null entry, or vanish when empty rows are
            // skipped; that entry ends in a comma unless it is the last entry written.
            if (row == null || row.IsBlank)
            {
                if (!options.SkipEmptyRows)
                {
                    writer.Write(emptyRow);
                    if (rowIndex != lastWritten)
                    {
                        writer.Write(',');
                    }
                    if (indented)
                    {
                        writer.WriteLine();
                    }
                }
                continue;
            }
            writer.Write(options.indent + (options.hasHeaderRow ? "{_WSC_R_:" : "{_WSC_A_:"));
            if (indented)
            {
                writer.WriteLine();
            }
            // hasValue puts a comma before each written entry except the first in the row; skipped
            // empty cells do not count.
            bool hasValue = false;
            for (int column = firstColumn; column <= lastColumn; column++)
            {
                Cell cell = row.GetCellOrNull(column);
                // Empty cells are dropped unless ExportEmptyCells is set, in which case they are
                // written as the column prefix followed by null.
                if (cell == null || cell.IsEmptyValue())
                {
                    if (!options.ExportEmptyCells)
                    {
                        continue;
                    }
                    if (hasValue)
                    {
                        if (indented)
                        {
                            writer.WriteLine(',');
                        }
                        else
                        {
                            writer.Write(',');
                        }
                    }
                    hasValue = true;
                    writer.Write(headers[column - firstColumn]);
                    writer.Write("null");
                    continue;
                }
                // exportAsString writes the string form of every non-empty cell, bypassing both
                // the type switch and hyperlink handling.
                if (options.exportAsString)
                {
                    if (hasValue)
                    {
                        if (indented)
                        {
                            writer.WriteLine(',');
                        }
                        else
                        {
                            writer.Write(',');
                        }
                    }
                    hasValue = true;
                    writer.Write(headers[column - firstColumn]);
                    writer.Write(JsonWriter.EscapeString(cell.StringValue));
                    continue;
                }
                if (hasValue)
                {
                    if (indented)
                    {
                        writer.WriteLine(',');
                    }
                    else
                    {
                        writer.Write(',');
                    }
                }
                hasValue = true;
                writer.Write(headers[column - firstColumn]);
                // The continue statements in this switch move on to the next column. Strings and
                // any other type fall through to the code below.
                switch (cell.Type)
                {
                    case CellValueType.IsNumeric:
                        writer.Write(NumberFormatter.FormatDouble(cell.DoubleValue));
                        continue;
                    case CellValueType.IsBool:
                        writer.Write(cell.BoolValue ? "true" : "false");
                        continue;
                }
                string value = cell.StringValue;
                // With any non-zero hyperlink type, a linked cell is written as its link address,
                // or as the hyperlink's HTML string for HtmlString. Cells without a hyperlink keep
                // their string value.
                if (options.hyperlinkType != 0)
                {
                    Hyperlink hyperlink = cell.FindHyperlink();
                    if (hyperlink != null)
                    {
                        value = hyperlink.linkAddress;
                        if (options.hyperlinkType == JsonExportHyperlinkType.HtmlString)
                        {
                            value = hyperlink.ToHtmlString();
                        }
                    }
                }
                writer.Write(JsonWriter.EscapeString(value));
            }
            if (indented)
            {
                writer.WriteLine();
            }
            // Rows opened in the header form close with two characters, and the other form with
            // one.
            string closing = (options.hasHeaderRow ? "]}" : "}");
            // The closing comma is left out only for the last row that writes an entry.
            if (rowIndex != lastWritten)
            {
                closing += ",";
            }
            writer.Write(options.indent + closing);
            if (indented)
            {
                writer.WriteLine();
            }
        }
        WriteWorkbookHeader(range.Worksheet.Workbook, writer, indented);
        writer.Write(']');
        writer.Flush();
    }

    /// <summary>
    /// Serializes the workbook's property store. When that gives a non-null string, it appends a
    /// comma, the "CustomProperties" key, the text and a closing brace; a null result writes
    /// nothing.
    /// </summary>
    internal static void WriteWorkbookHeader(Workbook workbook, TextWriter writer, bool indented)
    {
        string item = workbook.propertyStore.Serialize(128, FileFormatType.Json, null);
        if (item != null)
        {
            writer.Write(",");
            if (indented)
            {
                writer.WriteLine();
            }
            writer.Write("\"CustomProperties\":");
            writer.Write(item);
            writer.Write("}");
            if (indented)
            {
                writer.WriteLine();
            }
        }
    }
}
