/*
 * Lays out a parsed JSON value tree in worksheet cells, starting at a given row and column. The
 * ImportJsonValue family writes object keys as a title row with the values beneath, stacks array
 * elements downward, and merges a title across the columns its value used. The Horizontal family
 * writes objects one attribute per row, optionally with the key in the first column, and spreads
 * scalar arrays across a row. Both return a two-element int array of {row, column} from which the
 * caller places the next value. PutValue and PutStringValue are the shared leaf writers that apply
 * formats and optional string conversion.
 */
using System;
using Aspose.Cells.Format;
using Aspose.Cells;
using Aspose.Cells.Utility;

namespace Aspose.Cells.Json
{
    class ImpFlatJson
    {
        Cells cells;
        JsonLayoutOptions options;
        int baseRow;
        int baseColumn;
        internal ImpFlatJson(Cells cells, int row, int column, JsonLayoutOptions options)
        {
            this.cells = cells;
            this.baseRow = row;
            this.baseColumn = column;
            this.options = options;
        }
        /// <summary>
        /// Leaf values keep their own format when they have one and otherwise fall back to the
        /// options format. Containers recurse into the typed overloads and return their extent,
        /// while leaves return the position unchanged.
        /// </summary>
        private int[] Horizontal(JsonValue value, int row, int column)
        {
            int[] res = new int[] { row, column };
            switch (value.Type)
            {
                case JsonValueType.IsDateTime:
                    JsonDateTime jd = (JsonDateTime)value;
                    this.PutValue(jd._Value, string.IsNullOrEmpty(jd._Format) ? options.DateFormat : jd._Format, row, column);
                    break;
                case JsonValueType.IsNumber:
                    JsonNumber jn = (JsonNumber)value;
                    this.PutValue(jn._Value, string.IsNullOrEmpty(jn._Format) ? options.NumberFormat : jn._Format, row, column);
                    break;
                case JsonValueType.IsNull:
                case JsonValueType.IsBoolean:
                    cells[row, column].PutValue(value.Value);
                    break;
                case JsonValueType.IsString:
                    this.PutStringValue(value, row, column);
                    break;
                case JsonValueType.IsArray:
                    return this.Horizontal((JsonArray)value, row, column);
                case JsonValueType.IsObject:
                    return this.Horizontal((JsonObject)value, row, column);
            }
            return res;
        }
        /// <summary>
        /// Returns true as soon as one element is an array or object. Horizontal(JsonArray) then
        /// stacks the elements vertically instead of side by side.
        /// </summary>
        internal static bool ContainsArray(JsonArray jArr)
        {
            foreach (JsonValue value in jArr._Value)
            {
                switch (value.Type)
                {
                    case JsonValueType.IsArray:
                    case JsonValueType.IsObject:
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Each attribute takes its own row, starting at row. The returned row is the last row
        /// used, one less than the next free row, so an empty object reports row - 1. The column
        /// slot is returned unchanged.
        /// </summary>
        internal int[] Horizontal(JsonObject jObject, int row, int column)
        {
            int[] res = new int[] { row, column };
            foreach (JsonObjectAttribute attr in jObject._attrs)
            {
                string key = attr._name;
                JsonValue value = attr._value;
                int col = column;
                // With _expAttrName, the key fills the first column and the value moves one column
                // right. For example, {"a":1} at (0,0) puts "a" in (0,0) and 1 in (0,1).
                if (options._expAttrName)
                {
                    Cell propCell = cells[row, col];
                    propCell.PutValue(key);
                    col++;
                }
                int[] p = Horizontal(value, row, col);
                
                // The next attribute begins below the last row the previous value occupied, so
                // nested containers push later attributes down.
                row = p[0] + 1;
            }
            res[0] = row - 1;

            return res;
        }

        /// <summary>
        /// Elements of a scalar-only array go side by side in one row unless _HV forces vertical
        /// stacking; an array containing any array or object is always stacked. For example,
        /// [1,2,3] at (5,2) without _HV fills (5,2), (5,3) and (5,4) and returns {5,2}.
        /// </summary>
        internal int[] Horizontal(JsonArray arr, int row, int column)
        {
            bool fromArray = ContainsArray(arr);

            int[] res = new int[] { row, column };
            foreach (JsonValue value in arr._Value)
            {
                
                
                int[] p = Horizontal(value, row, column);

                if (fromArray || options._HV)
                {
                    row = p[0] + 1;
                }
                else
                {
                    column++;
                }
            }
            // In stacked mode the loop leaves row one past the last element, so it steps back to
            // report the last row used. In side-by-side mode row never moved.
            if (fromArray || options._HV)
            {
                row--;
            }
            res[0] = row;
            return res;
        }
        /// <summary>
        /// Import the JsonValue
        /// </summary>
        /// <param name="value">The json value</param>
        /// <param name="row">The current row to insert value</param>
        /// <param name="column">The current column to insert value</param>
        /// <returns>The current row and max column(the first is row , the second is column)</returns>
        internal int[] ImportJsonValue(JsonValue value, int row, int column)
        {
            int[] res = new int[] { row, column };
            switch (value.Type)
            {
                case JsonValueType.IsDateTime:
                    JsonDateTime jd = (JsonDateTime)value;
                    //Get Date time format
                    //Use format in option first If format is in option
                    this.PutValue(jd._Value, string.IsNullOrEmpty(options.DateFormat) ? jd._Format : options.DateFormat, row, column);
                    break;
                case JsonValueType.IsNumber:
                    JsonNumber jn = (JsonNumber)value;
                    //Get number format
                    //Use format in option first If format is in option
                    this.PutValue(jn._Value, string.IsNullOrEmpty(options.NumberFormat) ? jn._Format : options.NumberFormat, row, column);
                    break;
                case JsonValueType.IsNull:
                case JsonValueType.IsBoolean:
                    cells[row, column].PutValue(value.Value);
                    break;
                case JsonValueType.IsString:
                    this.PutStringValue(value, row, column);
                    break;
                case JsonValueType.IsArray:
                    return ImportArray((JsonArray)value, row, column);
                case JsonValueType.IsObject:
                    return ImportObject((JsonObject)value, row, column);
            }
            return res;
        }
        /// <summary>
        /// The limits are the largest zero-based row and column indices of a worksheet (1,048,576
        /// rows, 16,384 columns), and values beyond them are dropped without notice. A format is
        /// applied as a custom number format only when non-empty; otherwise the cell keeps its
        /// existing style.
        /// </summary>
        private void PutValue(object value, string format, int row, int column)
        {
            if (row > 1048575 ||
                column > 16383)
                return;
            Cell cell = cells[row, column];
            cell.PutValue(value);
            if (!string.IsNullOrEmpty(format))
            {
                Style style = cell.GetStyle();
                style.Custom = format;
                cell.SetStyle(style);
            }
        }
        private void PutStringValue(JsonValue value, int row, int column)
        {
            string str = (string)value.Value;
            // With ConvertNumericOrDate, the string is parsed using the workbook's formatting
            // settings. Booleans, dates and numbers are stored typed, with the options format
            // preferred over the format detected by the parser. Anything unparsed, or of another
            // type, is stored as the original string.
            if (options.ConvertNumericOrDate)
            {
                ParsedInfo info = FormattingHelper.Parse(str, cells.Sheets.Workbook.Settings.FormatRelInfo);
                if (info != null)
                {
                    switch (info.ValueType)
                    {
                        case CellValueType.IsBool:
                            cells[row, column].PutValue((bool)info.Value);
                            return;
                        case CellValueType.IsDateTime:
                            this.PutValue(info.Value, string.IsNullOrEmpty(options.DateFormat) ? info.Format : options.DateFormat, row, column);
                            return;
                        case CellValueType.IsNumeric:
                            this.PutValue(info.Value, string.IsNullOrEmpty(options.NumberFormat) ? info.Format : options.NumberFormat, row, column);
                            return;
                    }
                }
            }
            cells[row, column].PutValue(value.Value);
        }
        /// <summary>
        /// Import JsonArray
        /// </summary>
        /// <param name="arr">JsonArray</param>
        /// <param name="row">The row to insert value</param>
        /// <param name="column">The column to insert value</param>
        /// <returns>The current row and max column(the first is row , the second is column)</returns>
        private int[] ImportArray(JsonArray arr, int row, int column)
        {
            // res[0] starts one row above row, so the first element lands on row itself and each
            // later element starts one row below the previous element's last row. An empty array,
            // or one whose entries are all skipped, reports row - 1. res[1] tracks the widest
            // column any element reached.
            int[] res = new int[] { row - 1, column };
            foreach (JsonValue value in arr._Value)
            {
                // IgnoreNull skips null entries and null objects without consuming a row.
                if (options.IgnoreNull)
                {
                    if (value.Type == JsonValueType.IsNull)
                    {
                        continue;
                    }
                    if (value.Type == JsonValueType.IsObject)
                    {
                        if (((JsonObject)value).IsNull)
                        {
                            continue;
                        }
                    }
                }
                // For example, [{"a":1},{"a":2}] at row 3, column 0 with titles: the first object
                // writes "a" at (3,0) and 1 at (4,0) and returns {4,0}; the second starts at row 5
                // and fills (5,0) and (6,0).
                int[] p = ImportJsonValue(value, res[0] + 1, column);
                res[0] = p[0];
                if (p[1] > res[1])
                {
                    res[1] = p[1];
                }
            }

            return res;
        }
        /// <summary>
        /// Import JsonObject
        /// </summary>
        /// <param name="obj">JsonObject</param>
        /// <param name="row">The row to insert value</param>
        /// <param name="column">The column to insert value</param>
        /// <returns>The current row and max column(the first is row , the second is column)</returns>
        private int[] ImportObject(JsonObject obj, int row, int column)
        {
            // res[1] starts one column left of column, so the first title lands on column; each
            // later attribute starts just right of the widest column used so far. res[0] keeps the
            // deepest row reached. For example, {"a":1,"b":2} at (0,0) puts titles in (0,0) and
            // (0,1) and values in (1,0) and (1,1), and returns {1,1}.
            int[] res = new int[] { row, column - 1 };

            foreach (JsonObjectAttribute attr in obj._attrs)
            {
                string key = attr._name;

                int titleColumn = res[1] + 1;
                int dataRow = row;
                // An attribute that would start past the last worksheet column ends the object,
                // which returns the extent written so far.
                if (titleColumn > 16383)
                    return res;
                JsonValue value = attr._value;

                bool addTitle = true;
                if (options.IgnoreTitle)
                {
                    addTitle = false;
                }
                if (addTitle)
                {
                    Cell titleCell = cells[dataRow, titleColumn];
                    titleCell.PutValue(key);
                    if (options.TitleStyle != null)
                    {
                        titleCell.SetStyle(options.TitleStyle);
                    }
                    // With a title, the value starts one row below it. Under IgnoreTitle, the
                    // value takes the title's row instead.
                    dataRow++;
                }

                int[] p = ImportJsonValue(value, dataRow, titleColumn);
                // When the value spread over several columns, its title is merged across that
                // width in the title row.
                if (p[1] > titleColumn && addTitle)
                {
                    //print title
                    cells.Merge(row, titleColumn, 1, p[1] - titleColumn + 1);
                }

                if (p[0] > res[0])
                {
                    res[0] = p[0];
                }
                if (p[1] > res[1])
                {
                    res[1] = p[1];
                }
            }

            return res;
        }
    }
}
