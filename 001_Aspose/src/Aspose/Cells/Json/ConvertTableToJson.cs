/*
 * Serializes a worksheet range to a JSON array, one row at a time, through a TextWriter. With a
 * header row, the first row of the range supplies property names and each later row becomes an
 * object. Without one, each row becomes an array of bare values. Options choose the indentation,
 * whether blank rows are dropped or written as null, whether blank cells appear as null, whether
 * values are forced to strings, and how hyperlinks are exported. AddEval may append one extra
 * object before the closing bracket, and the writer is flushed before Write returns.
 */
using Aspose.Cells.Json;
using Aspose.Cells.Internal.Porting;
using System;
using System.IO;

namespace Aspose.Cells.Json
{
    class ConvertTableToJson
    {
        private Range _range;
        private JsonSaveOptions _options;
        internal ConvertTableToJson(Range range, JsonSaveOptions options)
        {
            this._range = range;
            this._options = options;
        }


        /// <summary>
        /// Field names are built once, with their indentation, quoting and trailing colon, so the
        /// row loop only joins a name to a value. Without a header row they are empty strings,
        /// which turns each row into a plain array of values.
        /// </summary>
        internal void Write(TextWriter writer)
        {
            var area = _range.Area;
            var fieldNames = new string[area.EndColumn - area.StartColumn + 1];

            int r = area.StartRow;
            int er = area.EndRow;
            int c = area.StartColumn;
            int ec = area.EndColumn;
            Cells cells = _range.cells;
            string indent = _options._Indent;
            // An empty or null indent means compact output with no line breaks. The indent is
            // normalised to the empty string so that nullVal and indent2 carry no whitespace.
            bool isFormatted = !string.IsNullOrEmpty(indent);
            if (!isFormatted) indent = "";
            string nullVal = indent + "null";
            // Property lines sit two indent levels deep: one level for the row inside the outer
            // array and one for the property inside the row.
            string indent2 = indent + indent;
            if (_options._HasHeaderRow)
            {
                Row row2 = cells.Rows.GetRow(r, true, false, false);
                if (row2 != null)
                {
                    fieldNames = new string[area.EndColumn - area.StartColumn + 1];
                    for (int i = c; i <= ec; i++)
                    {
                        Cell cell = row2.GetCellOrNull(i);
                        // A blank or missing header cell gets a name generated from its one-based
                        // column number. For example, a blank header at column index 2 becomes
                        // "Column3".
                        if (cell == null || cell.IsBlank)
                        {
                            fieldNames[i - c] = indent2 + "\"Column" + PalFormatter.IntToStr(i + 1) + "\": ";
                        }
                        else
                        {
                            // Header text goes through ToJsonStringValue, the same conversion used
                            // for string cell values, to form the quoted key.
                            fieldNames[i - c] = indent2 + JsonWriter.ToJsonStringValue(cell.StringValue) + ": ";
                        }
                    }
                }
                else
                {
                    // When the header row has no stored Row object, every column falls back to its
                    // generated name.
                    for (int i = c; i <= ec; i++)
                        fieldNames[i - c] = indent2 + "\"Column" + PalFormatter.IntToStr(i + 1) + "\": ";
                }
                // The header row is consumed here, so data starts on the next row.
                r++;
                // A range holding only the header row still yields one object whose properties are
                // all null. For example, headers A and B give [{"A": null,"B": null}] in compact
                // form.
                if (r > er)
                {
                    writer.Write("[{");
                    if (isFormatted)
                    {
                        writer.WriteLine();
                    }
                    for (int i = c; i <= ec; i++)
                    {
                        writer.Write(fieldNames[i - c]);
                        writer.Write("null");
                        if (i != ec) writer.Write(",");
                        if (isFormatted)
                        {
                            writer.WriteLine();
                        }
                    }
                    writer.Write("}]");
                    writer.Flush();
                    return;
                }
            }
            else
            {
                for (int i = 0; i < fieldNames.Length; i++)
                    fieldNames[i] = "";
            }
            // When SkipEmptyRows is set, lastRow is found by scanning upward for the last row that
            // is not blank, and it never goes below the first data row. That row is written
            // without a trailing comma.
            int lastRow = er;
            if (_options.SkipEmptyRows)
            {
                while (lastRow > r)
                {
                    Row last = cells.Rows.GetRow(lastRow, true, false, false);
                    if (last != null && !last.IsBlank) break;
                    lastRow--;
                }
            }
            writer.Write('[');
            if (isFormatted)
            {
                writer.WriteLine();
            }
            // Each row is fetched without being created. A missing or blank row becomes a null
            // entry unless SkipEmptyRows drops it.
            for (; r <= er; r++)
            {
                Row row2 = cells.Rows.GetRow(r, true, false, false);
                if (row2 == null || row2.IsBlank)
                {
                    if (!_options.SkipEmptyRows)
                    {
                        writer.Write(nullVal);
                        if (r != er)
                            writer.Write(',');
                        if (isFormatted)
                        {
                            writer.WriteLine();
                        }
                    }
                }
                else
                {
                    // The opener is '{' when rows carry field names and '[' when they are bare
                    // arrays, so both forms share the same cell loop.
                    writer.Write(_options._Indent + (_options._HasHeaderRow ? "{" : "["));
                    if (isFormatted)
                    {
                        writer.WriteLine();
                    }
                    // hasAnyValue puts the separator before every emitted value except the first,
                    // so cells that are left out never add a comma.
                    bool hasAnyValue = false;
                    for (int j = c; j <= ec; j++)
                    {
                        Cell cell = row2.GetCellOrNull(j);
                        if (cell == null || cell.IsBlank)
                        {
                            // Blank cells are left out entirely unless ExportEmptyCells is set, in
                            // which case they appear as an explicit null.
                            if (_options.ExportEmptyCells)
                            {
                                if (hasAnyValue)
                                {
                                    if (isFormatted)
                                    {
                                        writer.WriteLine(",");
                                    }
                                    else
                                    {
                                        writer.Write(",");
                                    }
                                }
                                hasAnyValue = true;
                                writer.Write(fieldNames[j - c]);
                                writer.Write("null");
                            }
                            continue;
                        }
                        else if (_options._ExportAsString)
                        {
                            // With _ExportAsString, every non-blank cell, numbers and booleans
                            // included, is written as its quoted StringValue.
                            if (hasAnyValue)
                            {
                                if (isFormatted)
                                {
                                    writer.WriteLine(",");
                                }
                                else
                                {
                                    writer.Write(",");
                                }
                            }
                            hasAnyValue = true;
                            writer.Write(fieldNames[j - c]);
                            writer.Write(JsonWriter.ToJsonStringValue(cell.StringValue));
                            continue;
                        }
                        if (hasAnyValue)
                        {
                            if (isFormatted)
                            {
                                writer.WriteLine(",");
                            }
                            else
                            {
                                writer.Write(",");
                            }
                        }
                        hasAnyValue = true;
                        writer.Write(fieldNames[j - c]);
                        // Booleans become true/false literals and numbers are written unquoted
                        // through DoubleToStrG. Every other type falls to the quoted string
                        // branch.
                        switch (cell.Type)
                        {
                            case CellValueType.IsBool:
                                writer.Write(cell.BoolValue ? "true" : "false");
                                break;
                            case CellValueType.IsNumeric:
                                writer.Write(PalFormatter.DoubleToStrG(cell.DoubleValue));
                                break;
                            default:
                                string value = cell.StringValue;
                                // Unless hyperlinks are exported as the cell value, a cell with a
                                // hyperlink is written as the link address, or as its HtmlString
                                // in HtmlString mode. Cells without a link keep their StringValue.
                                if (_options._ExportHyperlinkType != JsonExportHyperlinkType.CellValue)
                                {
                                    Hyperlink link = cell.GetHyperlink();
                                    if (link != null)
                                    {
                                        value = link.address;
                                        if (_options._ExportHyperlinkType == JsonExportHyperlinkType.HtmlString)
                                        {
                                            value = link.HtmlString;
                                        }
                                    }
                                }
                                writer.Write(JsonWriter.ToJsonStringValue(value));
                                break;
                        }
                    }
                    if (isFormatted)
                    {
                        writer.WriteLine();
                    }
                    // The closing bracket mirrors the opener chosen at the start of the row. A
                    // comma follows every row except the last row written.
                    string comma = (_options._HasHeaderRow) ? "}" : "]";

                    if (r != lastRow)
                        comma += ",";
                    writer.WriteLine(_options._Indent + comma);
                }
            }
            // AddEval runs after the last row and before the closing bracket, so any object it
            // writes lands inside the array.
            AddEval(_range.Worksheet.Workbook, writer, isFormatted);
            writer.Write(']');
            writer.Flush();
        }

        /// <summary>
        /// Writes nothing when the workbook's access cache returns null for a JSON watermark.
        /// Otherwise it appends ,{"watermark":"..."} with the text as returned, adding line breaks
        /// only for formatted output.
        /// </summary>
        internal static void AddEval(Workbook workbook, TextWriter writer, bool isFormatted)
        {
            string watermark = workbook.AccessCache.GetWatermark(WatermarkType.Watermark, FileFormatType.Json);
            if (watermark != null)
            {
                writer.Write(",{");
                if (isFormatted)
                {
                    writer.WriteLine();
                }
                writer.Write("\"watermark\":\"");
                writer.Write(watermark);
                writer.Write("\"}");
                if (isFormatted)
                {
                    writer.WriteLine();
                }
            }
        }
    }
}
