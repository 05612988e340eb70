/*
 * Turns a pivot table's rendered view into a JSON array with one object per non-empty data cell,
 * and either writes it to a file or returns it as a string. WriteJson drives the work: it opens
 * the output through OpenOutputStream and builds a shared prefix of page-field pairs. It then
 * walks the row and column item paths, skipping blank, subtotal and non-leaf lines, and joins the
 * page, row-field and column-field pairs (FormatPivotFieldsValues, ItemValueText) with the data
 * values read from the sheet cells (FormatCellValue). With several data fields,
 * GetDataFieldPosition and FindMatchingIndex find the sibling lines that hold the other values for
 * the same object. Indent switches between compact and indented output, and FileName chooses file
 * or string output.
 */
namespace Aspose.Cells.Pivot
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Text;

    /// <summary>
    /// Specifies options such as JSON indentation which shall be used controlling PivotView to JSON string conversion.
    /// <example>
    /// This example shows how to get the JSON representation of the pivot view, <br />
    /// using the original source data and without recreating the pivot table pivot cache.
    /// <code> 
    /// //Open the spreadsheet whose PivotTable is to be converted to JSON representation
    /// Aspose.Cells.Workbook book = new Aspose.Cells.Workbook(dir + "source.xlsx");
    ///
    /// ///Access the worksheet containing the PivotTable
    /// Aspose.Cells.Worksheet sheet = book.Worksheets[0];
    ///
    /// //Access the PivotTable
    /// Aspose.Cells.Pivot.PivotTable pivotTable = sheet.PivotTables[0];
    ///
    /// //Initialize the options
    /// Aspose.Cells.Pivot.PivotViewToJsonOptions options = new Aspose.Cells.Pivot.PivotViewToJsonOptions();
    /// //Specify the indentation for the JSON for better readability (optional)
    /// options.Indent = "\t";
    ///
    /// //Get the PivotTable JSON representation.
    /// string jsonString = pivotTable.PivotViewToJson(options);
    /// </code>
    /// </example>
    /// </summary>
    public class PivotViewToJsonOptions
    {
        /// <summary>
        /// Holds the Indent value. WriteJson treats null or empty as compact output without line
        /// breaks or indentation.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal string IndentText;
        /// <summary>
        /// Encoding handed to the StreamWriter in WriteJson; the constructor sets it to UTF-8.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal Encoding OutputEncoding;
        /// <summary>
        /// Holds the FileName value. When it is non-null, OpenOutputStream creates this file and
        /// WriteJson returns null instead of the JSON text.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal string OutputFileName;

        /// <summary>
        /// Initializes a new instance of the <see cref="PivotViewToJsonOptions"/> class.
        /// </summary>
        public PivotViewToJsonOptions()
        {
            // The defaults give UTF-8 text, compact layout and string output.
            this.OutputEncoding = Encoding.UTF8;
            this.Indent = null;
            this.OutputFileName = null;
        }

        /// <summary>
        /// WriteJson disposes the stream returned here through its using block. File.Create creates
        /// the file or truncates an existing one. The MemoryStream branch is read back into a
        /// string after the writer is flushed.
        /// </summary>
        internal Stream OpenOutputStream()
        {
            if (this.OutputFileName != null)
            {
                return File.Create(this.OutputFileName);
            }
            else
            {
                return new MemoryStream();
            }
        }

        /// <summary>
        /// Gets and sets the name of the file. When value is not <b>null</b>, the result is saved to the file; otherwise to a string.
        /// </summary>
        public string FileName
        {
            get
            {
                return this.OutputFileName;
            }
            set
            {
                this.OutputFileName = value;
            }
        }

        /// <summary>
        /// Specify the indentation text to write for each new row item.
        /// Omit this property to produce a compact representation without newlines or whitespace (determined by the property <see cref="Indent"/>).
        /// </summary>
        public string Indent
        {
            get
            {
                return this.IndentText;
            }
            set
            {
                this.IndentText = value;
            }
        }

        /// <summary>
        /// Builds the key/value pairs for one row or column line. It walks the path's field levels
        /// from 0 up to GetFieldIndex, takes the item index at each level, and looks up that
        /// field's PivotItems entry. The Values pseudo-field is skipped because data values are
        /// emitted separately. For example, a path of depth 2 over fields Region and Product yields
        /// two pairs joined by a comma. In indented mode the first pair is preceded by newLineStr,
        /// and each later pair is preceded by a comma, a separator chunk and newLineStr.
        /// </summary>
        string FormatPivotFieldsValues(
            PivotFieldCollection fieldCollection,
            PivotItemPath itemPath,
            bool newLine,
            string newLineStr)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < itemPath.GetFieldIndex(); i++)
            {
                int idxValue = itemPath[i];
                PivotField field = fieldCollection[i];

                if (field == fieldCollection.m_dataFieldWrapper.ValuesField)
                {
                    continue;
                }

                if (sb.Length != 0)
                {
                    sb.Append(',');
                    if (newLine)
                    {
                        sb.Append(StringTable.xjd(-301352363));
                        sb.Append(newLineStr);
                    }
                }
                else if (newLine)
                {
                    sb.Append(newLineStr);
                }
                // The key falls back to the field's Name when DisplayName is null or empty.
                string displayName = field.DisplayName;
                if (string.IsNullOrEmpty(displayName))
                {
                    displayName = field.Name;
                }
                sb.Append(StringTable.xjd(-301352431) + EscapeJsonKey(displayName) + StringTable.xjd(-301179943));

                PivotItem item = field.PivotItems[idxValue];
                string itemTextStr = this.ItemValueText(item, fieldCollection.m_dataFieldWrapper);
                sb.Append(itemTextStr);
            }
            return sb.ToString();
        }

        private static string EscapeJsonKey(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return string.Empty;
            }
            StringBuilder sb = new StringBuilder(text.Length);
            foreach (char c in text)
            {
                switch (c)
                {
                    case '"': sb.Append("\\\""); break;
                    case '\\': sb.Append("\\\\"); break;
                    case '\n': sb.Append("\\n"); break;
                    case '\r': sb.Append("\\r"); break;
                    case '\t': sb.Append("\\t"); break;
                    default:
                        if (c < ' ')
                        {
                            sb.Append("\\u").Append(((int)c).ToString("x4"));
                        }
                        else
                        {
                            sb.Append(c);
                        }
                        break;
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Produces the JSON value text for a pivot item from the kind of its value. A null value
        /// gives an empty string, which leaves the value slot after the key empty. Missing values
        /// use the table's null-display string, escaped. Numeric values go through NumberFormatter
        /// and integers through GetInt16Value, and both are left unquoted. Dates, strings and error
        /// texts are escaped as JSON strings, and any kind not listed returns an empty string.
        /// </summary>
        internal string ItemValueText(PivotItem item, PivotTable pivotTable)
        {
            FormulaValue3 value = item.TryGetValue();
            if (value == null)
            {
                return string.Empty;
            }

            switch (value.GetKind())
            {
                case ValueKind7.IsMissing: { return JsonWriter.EscapeString(pivotTable.GetNullDataDisplayString()); }
                case ValueKind7.IsNumeric: { return NumberFormatter.apeg(value.GetNumber()); }
                case ValueKind7.IsInteger: { return value.GetInt16Value().ToString(); }
                case ValueKind7.IsBool: { return value.IsError() ? StringTable.xjd(-301353507) : StringTable.xjd(-301353503); }
                // FormatDateValue uses the workbook's Date1904 setting when it converts the serial
                // number.
                case ValueKind7.IsDateTime: { return JsonWriter.EscapeString(this.FormatDateValue(value.GetNumber(), pivotTable.GetWorkbook())); }
                case ValueKind7.IsString: { return JsonWriter.EscapeString(value.GetStringValue()); }
                case ValueKind7.IsError: { return JsonWriter.EscapeString(value.GetErrorText()); }
            }
            return string.Empty;
        }

        /// <summary>
        /// Serial numbers at or below 1 skip the CellsHelper conversion and are added as days to
        /// Epoch1899Dec31. For example, 0.5 gives midday of that base day.
        /// </summary>
        internal string FormatDateValue(double datetimeValue, Workbook workbook)
        {
            //Early exception may happen for out of range datetime value.
            if (datetimeValue <= 1)
            {
                DateTime baseDate = WorkbookConstants.Epoch1899Dec31;
                baseDate = baseDate.AddDays(datetimeValue);
                return baseDate.ToString(StringTable.xjd(-301331753));
            }
            // Larger serials are converted with the workbook's 1900 or 1904 date system.
            DateTime dtime = CellsHelper.GetDateTimeFromDouble(datetimeValue, workbook.Settings.Date1904);

            // Whole serials such as 45000.0 use one format string, and fractional ones such as
            // 45000.25 use the other, so a value carrying a time of day can be formatted
            // differently.
            if (datetimeValue == (int)datetimeValue)
            {
                return dtime.ToString(StringTable.xjd(-301427971));
            }
            return dtime.ToString(StringTable.xjd(-301179952));
        }

        /// <summary>
        /// Searches forward from startIdx + 1 for the first path with the same depth as item whose
        /// indices match item at every level except fieldIdx, which is the position of the Values
        /// field. For example, with item [0,2,1], fieldIdx 1 and startIdx 3, a path [0,3,1] at
        /// index 5 matches and 5 is returned. If fieldIdx is -1, every level must match. Returns -1
        /// when nothing matches before the end of the list.
        /// </summary>
        internal int FindMatchingIndex(
            List<PivotItemPath> fieldIdxCollection,
            int startIdx,
            PivotItemPath item,
            int fieldIdx)
        {
            for (int i = startIdx + 1; i < fieldIdxCollection.Count; i++)
            {
                PivotItemPath nextItem = fieldIdxCollection[i];
                if (nextItem.GetFieldIndex() == item.GetFieldIndex())
                {
                    bool isCorrect = true;
                    for (int j = 0; j < nextItem.GetFieldIndex(); j++)
                    {
                        if (j != fieldIdx && item[j] != nextItem[j])
                        {
                            isCorrect = false;
                            break;
                        }
                    }
                    if (isCorrect)
                    {
                        return i;
                    }
                }
            }
            return -1;
        }

        /// <summary>
        /// Returns the level at which the Values pseudo-field sits in the collection, or -1 when it
        /// is absent. WriteJson passes this level to FindMatchingIndex as the level allowed to
        /// differ.
        /// </summary>
        int GetDataFieldPosition(PivotFieldCollection pivotFieldCollection)
        {
            for (int i = 0; i < pivotFieldCollection.Count; i++)
            {
                if (pivotFieldCollection[i] == pivotFieldCollection.m_dataFieldWrapper.ValuesField)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Converts a data cell to JSON value text. Numeric values are taken without number
        /// formatting and written unquoted. Booleans map to one of two fixed literals. Dates,
        /// strings, errors and any other type are written as escaped JSON strings.
        /// </summary>
        string FormatCellValue(Cell cell)
        {
            switch (cell.Type)
            {
                case CellValueType.IsNumeric:
                    {
                        return cell.GetStringValue(CellValueFormatStrategy.None);
                    }
                case CellValueType.IsBool:
                    {
                        return (cell.BoolValue) ? StringTable.xjd(-301353507) : StringTable.xjd(-301353503);
                    }
                case CellValueType.IsDateTime:
                default:
                    {
                        return JsonWriter.EscapeString(cell.GetStringValue(CellValueFormatStrategy.None));
                    }
            }
        }

        /// <summary>
        /// Returns null and opens no stream when the table has no data fields. Otherwise it returns
        /// the JSON text in string mode, or null after writing the file.
        /// </summary>
        internal string WriteJson(PivotTable pivotTable)
        {
            if (pivotTable.DataFields.Count == 0)
            {
                return null;
            }

            using (Stream stream = this.OpenOutputStream())
            {
                // The final Flush pushes the buffered text into the stream before it is read back
                // or the file is closed by the using block.
                StreamWriter streamWriter = new StreamWriter(stream, this.OutputEncoding);

                string indent = this.Indent;
                // newLineStr is the indent written twice and is placed before each key inside an
                // object, while each object's braces get a single indent. With indent "\t", keys
                // start with two tabs.
                bool newLine = !string.IsNullOrEmpty(indent);
                string newLineStr = string.Empty;
                if (newLine)
                {
                    newLineStr = indent + indent;
                }

                streamWriter.Write('[');

                // Becomes true once an object has been written, so every later object is preceded
                // by a comma.
                bool append = false;

                string pageFieldStr = string.Empty;

                Cells cells = pivotTable.GetWorksheet().Cells;

                int firstRow = pivotTable.FirstRow;
                int firstCol = pivotTable.FirstCol;

                int dataFieldPos = -1; // when only one datafield, don't care.
                PivotFieldType pivotFieldDataType = PivotFieldType.Row;

                //when more than one data fields, check where they are located.
                if (pivotTable.DataFields.Count > 1)
                {
                    //retrieve the type of the field where all data fields are located.
                    pivotFieldDataType = pivotTable.ValuesField.DataFieldType;

                    //all data fields are on the same row/column, so just use simple method to determine dataFieldPos.
                    dataFieldPos = this.GetDataFieldPosition(pivotFieldDataType == PivotFieldType.Row ? pivotTable.RowFields : pivotTable.ColumnFields);
                }

                bool[] is_multiple_items = null;

                //get special fields
                if (pivotTable.PageFields.Count > 0)
                {
                    StringBuilder sb = new StringBuilder();

                    // Page-field pairs are built once and prefixed to every object. They use the
                    // field's Name rather than its DisplayName.
                    for (int i = 0; i < pivotTable.PageFields.Count; i++)
                    {
                        PivotField field = pivotTable.PageFields[i];

                        // Fields that allow multiple item selection contribute no pair.
                        if (field.IsMultipleItemSelectionAllowed)
                        {
                            if (is_multiple_items == null)
                            {
                                is_multiple_items = new bool[pivotTable.PageFields.Count];
                            }

                            is_multiple_items[i] = true;                            
                        }
                        else
                        {
                            // Fields whose CurrentPageItem is 32765 are left out. Otherwise the
                            // selected item's value is written through ItemValueText.
                            if (field.CurrentPageItem != 32765 && !field.IsMultipleItemSelectionAllowed)
                            {
                                if (sb.Length != 0)
                                {
                                    sb.Append(',');
                                    if (newLine)
                                    {
                                        sb.Append(StringTable.xjd(-301352363));
                                        sb.Append(newLineStr);
                                    }
                                }
                                else if (newLine)
                                {
                                    sb.Append(newLineStr);
                                }
                                sb.Append(StringTable.xjd(-301352431) + EscapeJsonKey(field.Name) + StringTable.xjd(-301179943));

                                PivotItem item = field.PivotItems[(int)field.CurrentPageItem];
                                sb.Append(this.ItemValueText(item, pivotTable));
                            }

                            // Reassigned after each single-select field, so the prefix holds all
                            // pairs accumulated so far.
                            pageFieldStr = sb.ToString();
                        }
                    }
                }

                // Scratch index into DataFields that is reused for the hidden-detail checks and
                // for each value key.
                int newItemIndex = 0;

                //output values
                for (int rowOffset = 0; rowOffset < pivotTable.RowFieldItemIndexCollection.Count; rowOffset++)
                {
                    PivotItemPath pivotRowItem = pivotTable.RowFieldItemIndexCollection[rowOffset];
                    // Blank and subtotal row lines produce no objects.
                    if (pivotRowItem.GetLineKind() == AxisEntryKind.Blank || pivotRowItem.IsSubtotalFlagged())
                    {
                        continue;
                    }

                    if (pivotRowItem.IsDetailHidden())
                    {
                        // GetLevelFlags gives the index into DataFields of the line's value. Only
                        // a value of zero lets the line through, so the first value of a
                        // hidden-detail line always comes from data field 0.
                        newItemIndex = pivotRowItem.GetLevelFlags();
                        if (newItemIndex != 0)
                        {
                            continue;
                        }
                    }
                    // A collapsed line is kept only when there are no row fields, or when the
                    // single row field is the Values field.
                    if (pivotRowItem.IsCollapsed())
                    {
                        if (pivotTable.RowFields.Count != 0 && (pivotTable.RowFields.Count != 1 || pivotTable.RowFields[0] != pivotTable.ValuesField))
                        {
                            continue;
                        }
                    }
                    else
                    {
                        // An expanded line is kept only when its depth equals the number of row
                        // fields, so only leaf lines are output. With 2 row fields, a parent line
                        // of depth 1 is skipped.
                        if (pivotRowItem.GetFieldIndex() != pivotTable.RowFields.Count)
                        {
                            continue;
                        }
                    }

                    // Built lazily at the row's first non-empty cell and reused for the rest of
                    // that row.
                    string rowString = null;

                    for (int colOffset = 0; colOffset < pivotTable.ColumnFieldItemIndexCollection.Count; colOffset++)
                    {
                        PivotItemPath pivotColItem = pivotTable.ColumnFieldItemIndexCollection[colOffset];
                        // The column lines go through the same filters as the rows, except that
                        // blank lines are not skipped here.
                        if (pivotColItem.IsSubtotalFlagged())
                        {
                            continue;
                        }

                        if (pivotColItem.IsDetailHidden())
                        {
                            newItemIndex = pivotColItem.GetLevelFlags();
                            if (newItemIndex != 0)
                            {
                                continue;
                            }
                        }
                        if (pivotColItem.IsCollapsed())
                        {
                            if (pivotTable.ColumnFields.Count != 0 && (pivotTable.ColumnFields.Count != 1 || pivotTable.ColumnFields[0] != pivotTable.ValuesField))
                            {
                                continue;
                            }
                        }
                        else
                        {
                            if (pivotColItem.GetFieldIndex() != pivotTable.ColumnFields.Count)
                            {
                                continue;
                            }
                        }

                        Cell cell = cells.CheckCell(firstRow + rowOffset, firstCol + colOffset);
                        if (cell == null || cell.Type == CellValueType.IsNull)
                        {
                            continue;
                        }

                        if (rowString == null)
                        {
                            // retrieve the row fields value of current row. It will be used in the row iteration.
                            rowString = this.FormatPivotFieldsValues(pivotTable.RowFields, pivotRowItem, newLine, newLineStr);
                        }
                        // retrieve the col fields value of current column. It will be used in the column iteration.
                        string colString = this.FormatPivotFieldsValues(pivotTable.ColumnFields, pivotColItem, newLine, newLineStr);

                        // Each object is assembled in memory and written to the stream in one
                        // call.
                        StringBuilder swriter = new StringBuilder();
                        if (append)
                        {
                            swriter.Append(',');
                        }
                        append = true;

                        if (newLine)
                        {
                            swriter.Append(StringTable.xjd(-301352363));
                            swriter.Append(indent);
                        }
                        swriter.Append('{');

                        if (newLine)
                        {
                            swriter.Append(StringTable.xjd(-301352363));
                        }

                        // Records whether a section has already been written, so the next section
                        // is joined with a comma. After all sections, it also decides whether a
                        // comma goes before the first data value.
                        bool insertComma = false;

                        if (!string.IsNullOrEmpty(pageFieldStr))
                        {
                            swriter.Append(pageFieldStr);
                            insertComma = true;
                        }

                        if (!string.IsNullOrEmpty(rowString))
                        {
                            if (insertComma)
                            {
                                swriter.Append(',');
                                if (newLine)
                                {
                                    swriter.Append(StringTable.xjd(-301352363));
                                }
                            }
                            swriter.Append(rowString);
                            insertComma = true;
                        }

                        if (!string.IsNullOrEmpty(colString))
                        {
                            if (insertComma)
                            {
                                swriter.Append(',');
                                if (newLine)
                                {
                                    swriter.Append(StringTable.xjd(-301352363));
                                }
                            }
                            swriter.Append(colString);
                            insertComma = true;
                        }

                        if (insertComma)
                        {
                            swriter.Append(',');
                        }

                        if (newLine)
                        {
                            swriter.Append(StringTable.xjd(-301352363));
                            swriter.Append(newLineStr);
                        }

                        // The first value's data field comes from the current line on the
                        // "Values" axis, or is data field 0 when there is only one.
                        newItemIndex = pivotTable.DataFields.Count > 1 ? (pivotFieldDataType == PivotFieldType.Row ? pivotRowItem.GetLevelFlags() : pivotColItem.GetLevelFlags()) : 0;
                        // Each value key is the data field's DisplayName, escaped.
                        PivotField field = pivotTable.DataFields[newItemIndex];
                        swriter.Append(StringTable.xjd(-301352431) + EscapeJsonKey(field.DisplayName) + StringTable.xjd(-301179943));
                        swriter.Append(this.FormatCellValue(cell));

                        if (pivotTable.DataFields.Count > 0)
                        {
                            int dataFieldCount = pivotTable.DataFields.Count - 1;
                            //from the position of "Values", get the other data fields of current row or column.
                            int itemIdx = (pivotFieldDataType == PivotFieldType.Row ? rowOffset : colOffset);
                            for (; dataFieldCount > 0; dataFieldCount--)
                            {
                                // The cell is reset on each pass so that a missing cell skips its
                                // pair while the search keeps advancing from the matched index.
                                cell = null;
                                if (pivotFieldDataType == PivotFieldType.Row)
                                {
                                    itemIdx = this.FindMatchingIndex(pivotTable.RowFieldItemIndexCollection, itemIdx, pivotRowItem, dataFieldPos);
                                    if (itemIdx == -1)
                                    {
                                        break;
                                    }

                                    newItemIndex = pivotTable.RowFieldItemIndexCollection[itemIdx].GetLevelFlags();
                                    cell = cells.CheckCell(firstRow + itemIdx, firstCol + colOffset);
                                }
                                else
                                {
                                    itemIdx = this.FindMatchingIndex(pivotTable.ColumnFieldItemIndexCollection, itemIdx, pivotColItem, dataFieldPos);
                                    if (itemIdx == -1)
                                    {
                                        break;
                                    }

                                    newItemIndex = pivotTable.ColumnFieldItemIndexCollection[itemIdx].GetLevelFlags();
                                    cell = cells.CheckCell(firstRow + rowOffset, firstCol + itemIdx);
                                }
                                if (cell != null)
                                {
                                    swriter.Append(',');
                                    if (newLine)
                                    {
                                        swriter.Append(StringTable.xjd(-301352363));
                                        swriter.Append(newLineStr);
                                    }
                                    field = pivotTable.DataFields[newItemIndex];
                                    swriter.Append(StringTable.xjd(-301352431) + EscapeJsonKey(field.DisplayName) + StringTable.xjd(-301179943));
                                    swriter.Append(this.FormatCellValue(cell));
                                }
                            }
                        }

                        if (newLine)
                        {
                            swriter.Append(StringTable.xjd(-301352363));
                            swriter.Append(indent);
                        }
                        swriter.Append('}');

                        streamWriter.Write(swriter.ToString());                        
                    }
                }
                // In indented mode the closing bracket goes on its own line.
                if (newLine)
                {
                    streamWriter.WriteLine();
                }
                streamWriter.Write(']');
                streamWriter.Flush();

                // In string mode the MemoryStream is rewound because the writer left its position
                // at the end; without the rewind ReadToEnd would return nothing.
                if (string.IsNullOrEmpty(this.OutputFileName))
                {
                    stream.Seek(0, SeekOrigin.Begin);

                    return new StreamReader(stream).ReadToEnd();                   
                }
                return null;
            }
        }
    }
}
