/*
 * Imports a JSON value as a table with a multi-row, merged header derived from how its keys nest.
 * ImportJsonData runs three phases in order. ConstructJsonLevelKeyTree gathers the distinct keys
 * of each level into a JsonLevelKey tree and records the header depth in headerMaxRow.
 * WriteJsonLevelKey writes that tree as header cells and stamps each JsonValue with its column.
 * WriteJsonValues then walks the original data again and writes each leaf in its stamped column,
 * moving down rows for array elements. currRow, currCol, headerMaxRow and headerMaxCol are cursor
 * state shared by these phases, and each phase depends on values the earlier ones left there.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Aspose.Cells.Json;
using Aspose.Cells.Format;
using Aspose.Cells.Utility;

namespace Aspose.Cells.Json
{
    class ImpJsonNestData
    {
        internal Cells cells;
        internal JsonLayoutOptions jsonOptions;
        internal int startRow;
        internal int startCol;
        /// <summary>
        /// Cursor row for header writing. It is later reused as the first data row, which
        /// ImportJsonData returns.
        /// </summary>
        private int currRow;
        /// <summary>
        /// Next free header column. Once the header is written, it is one past the last header
        /// column.
        /// </summary>
        private int currCol;
        /// <summary>
        /// Starts at startRow and is raised to startRow plus the deepest key level while the tree
        /// is built. It is then lowered by one so that it names the last header row.
        /// </summary>
        private int headerMaxRow;
        /// <summary>
        /// Rightmost column that received a header title.
        /// </summary>
        private int headerMaxCol;
        internal ImpJsonNestData(Cells cells, int row, int column, JsonLayoutOptions options)
        {
            this.cells = cells;
            this.startRow = row;
            this.startCol = column;

            this.headerMaxRow = row;
            this.headerMaxCol = column;

            this.jsonOptions = options;
        }


        /// <summary>
        /// Returns {first data row, column after the last header column}. With IgnoreTitle, the
        /// header rows from startRow to headerMaxRow are deleted after being written. Because the
        /// header writer leaves currRow at startRow, the data then fills the rows the header
        /// occupied.
        /// </summary>
        internal int[] ImportJsonData(JsonValue jsonValue)
        {
            // create json tree first
            JsonLevelKey rootLevelKey = ConstructJsonLevelKeyTree(jsonValue);

            // writerjson data
            WriteJsonLevelKey(rootLevelKey);

            if (this.jsonOptions.IgnoreTitle == true)
            {
                // delete title
                this.cells.DeleteRows(this.startRow, this.headerMaxRow - this.startRow + 1);
            }
            else
            {
                // Without IgnoreTitle, data starts directly below the last header row.
                this.currRow = this.headerMaxRow + 1;
            }

            // A root array is written with fromArray set, so its elements go to successive rows.
            bool isArray = jsonValue.Type == JsonValueType.IsArray;
            int maxRow = this.WriteJsonValues(jsonValue, this.currRow, isArray);

            // Columns are autofitted once, after all values are written.
            this.cells.sheet.AutoFitColumns();

            return new int[] { this.currRow, this.currCol };
        }


        /// <summary>
        /// The root node has an empty key and level 0, so its children are at level 1 and their
        /// titles go on startRow. A scalar root only adds itself as the root's node value and
        /// creates no children, so there is no header: headerMaxRow ends at startRow - 1.
        /// </summary>
        private JsonLevelKey ConstructJsonLevelKeyTree(JsonValue source)
        {
            // create root json level key
            JsonLevelKey rootLevelKey = new JsonLevelKey(JsonLevelType.RootNode);
            rootLevelKey.LevelKey = "";
            rootLevelKey.Current = source;
            rootLevelKey.CurrentLevel = 0;

            if (source.Type == JsonValueType.IsArray)
            {
                this.ConstructJsonLevelKeyTreeFromJsonArray((JsonArray)source, rootLevelKey);
            }
            else if (source.Type == JsonValueType.IsObject)
            {
                this.ConstructJsonLevelKeyTreeFromJsonObject((JsonObject)source, rootLevelKey);
            }
            else
            {
                rootLevelKey.AddNodeValue(source);
            }

            // The deepest level L was recorded as startRow + L, and level 1 sits on startRow, so
            // subtracting one gives the last header row. For example, {"a":1,"b":{"c":2}} reaches
            // level 2, so headerMaxRow becomes startRow + 2 and then startRow + 1, giving a
            // two-row header.
            this.headerMaxRow--;

            return rootLevelKey;
        }

        /// <summary>
        /// Array elements share their parent node instead of getting a node each. Scalars are
        /// collected as the parent's node values, objects merge their keys into the parent, and
        /// nested arrays are flattened into it. So [{"a":1},{"b":2}] under one key produces one
        /// header with both a and b beneath it.
        /// </summary>
        private void ConstructJsonLevelKeyTreeFromJsonArray(JsonArray source, JsonLevelKey parentLevelKey)
        {
            foreach (JsonValue currNode in source._Value)
            {
                if (this.IsLeafNode(currNode))
                {
                    // A structure node whose array holds only scalars becomes a leaf, so it gets a
                    // single column. A mix that includes objects or arrays keeps it a structure.
                    if (parentLevelKey.Type == JsonLevelType.StructureNode && IsNeedResetKeyType(source))
                        parentLevelKey.Type = JsonLevelType.LeafNode;
                    parentLevelKey.AddNodeValue(currNode);
                }
                else if (currNode.Type == JsonValueType.IsObject)
                {
                    this.ConstructJsonLevelKeyTreeFromJsonObject((JsonObject)currNode, parentLevelKey);
                }
                else if (currNode.Type == JsonValueType.IsArray)
                {
                    this.ConstructJsonLevelKeyTreeFromJsonArray((JsonArray)currNode, parentLevelKey);
                }
            }

            // A leaf that has gained both scalar values and child keys is turned back into a
            // structure, so its children get their own columns.
            if (parentLevelKey.Type == JsonLevelType.LeafNode && parentLevelKey.NodeValueList.Count > 0 && parentLevelKey.Children.Count > 0)
                parentLevelKey.Type = JsonLevelType.StructureNode;

        }

        private bool IsLeafNode(JsonValue jsonValue)
        {
            switch (jsonValue.Type)
            {
                case JsonValueType.IsNull:
                case JsonValueType.IsBoolean:
                case JsonValueType.IsNumber:
                case JsonValueType.IsString:
                case JsonValueType.IsDateTime:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Returns true only when no element is an array or object; an empty array also returns
        /// true.
        /// </summary>
        private static bool IsNeedResetKeyType(JsonArray source)
        {
            foreach (JsonValue currValue in source._Value)
            {
                if (currValue.Type == JsonValueType.IsArray || currValue.Type == JsonValueType.IsObject)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// A key already present at this level reuses its child node, so objects repeated inside an
        /// array map onto the same columns. Only a new key creates a node one level deeper, and
        /// only a new key can raise headerMaxRow.
        /// </summary>
        private void ConstructJsonLevelKeyTreeFromJsonObject(JsonObject source, JsonLevelKey parentLevelKey)
        {
            foreach (JsonObjectAttribute currPair in source._attrs)
            {
                string key = currPair._name;
                JsonValue value = currPair._value;
                switch (value.Type)
                {
                    case JsonValueType.IsArray:
                        {
                            if (!parentLevelKey.Contains(key))
                            {
                                // create new child level key
                                JsonLevelKey newLevelKey = new JsonLevelKey(JsonLevelType.StructureNode);
                                newLevelKey.LevelKey = key;
                                newLevelKey.Current = value;
                                newLevelKey.CurrentLevel = parentLevelKey.CurrentLevel + 1;
                                // headerMaxRow tracks startRow plus the deepest level reached; it
                                // becomes the last header row only after the whole tree is built.
                                if (this.startRow + newLevelKey.CurrentLevel > this.headerMaxRow)
                                {
                                    this.headerMaxRow = this.startRow + newLevelKey.CurrentLevel;
                                }
                                // add jsonkey to parent levelkey
                                parentLevelKey.AddKey(key);
                                parentLevelKey.AddChild(newLevelKey);
                                // loop children recursively
                                JsonArray childArray = (JsonArray)value;
                                ConstructJsonLevelKeyTreeFromJsonArray(childArray, newLevelKey);
                            }
                            else
                            {
                                // When GetChild yields null, this value adds nothing to the tree.
                                JsonLevelKey item = parentLevelKey.GetChild(key);
                                if (item != null)
                                {
                                    // A key first seen holding a scalar and later holding an array
                                    // is promoted to a structure node, so the array's contents
                                    // become sub-columns under it.
                                    if (item.Type == JsonLevelType.LeafNode)
                                    {
                                        item.Type = JsonLevelType.StructureNode;
                                    }

                                    ConstructJsonLevelKeyTreeFromJsonArray((JsonArray)value, item);
                                }
                            }

                            break;
                        }
                    case JsonValueType.IsObject:
                        {
                            if (!parentLevelKey.Contains(key))
                            {
                                // create new child level key
                                JsonLevelKey newLevelKey = new JsonLevelKey(JsonLevelType.StructureNode);
                                newLevelKey.LevelKey = key;
                                newLevelKey.Current = value;
                                newLevelKey.CurrentLevel = parentLevelKey.CurrentLevel + 1;
                                if (this.startRow + newLevelKey.CurrentLevel > this.headerMaxRow)
                                {
                                    this.headerMaxRow = this.startRow + newLevelKey.CurrentLevel;
                                }
                                // add jsonkey to parent levelkey
                                parentLevelKey.AddKey(key);
                                parentLevelKey.AddChild(newLevelKey);
                                // loop children recursively
                                this.ConstructJsonLevelKeyTreeFromJsonObject((JsonObject)value, newLevelKey);
                            }
                            else
                            {
                                JsonLevelKey item = parentLevelKey.GetChild(key);
                                if (item != null)
                                {
                                    if (item.Type == JsonLevelType.LeafNode)
                                    {
                                        item.Type = JsonLevelType.StructureNode;
                                    }
                                    this.ConstructJsonLevelKeyTreeFromJsonObject((JsonObject)value, item);
                                }
                            }
                            break;
                        }
                    case JsonValueType.IsNull:
                    case JsonValueType.IsBoolean:
                    case JsonValueType.IsNumber:
                    case JsonValueType.IsString:
                    case JsonValueType.IsDateTime:
                        {
                            if (!parentLevelKey.Contains(key))
                            {
                                // create new child level key
                                JsonLevelKey newLevelKey = new JsonLevelKey(JsonLevelType.LeafNode);
                                newLevelKey.LevelKey = key;
                                newLevelKey.Current = value;
                                newLevelKey.CurrentLevel = parentLevelKey.CurrentLevel + 1;

                                if (this.startRow + newLevelKey.CurrentLevel > this.headerMaxRow)
                                {
                                    this.headerMaxRow = this.startRow + newLevelKey.CurrentLevel;
                                }
                                // add value to current level key node value
                                newLevelKey.AddNodeValue(value);
                                // add jsonkey to parent levelkey
                                parentLevelKey.AddKey(key);
                                parentLevelKey.AddChild(newLevelKey);
                            }
                            else
                            {
                                // A repeated scalar key appends its value to the existing leaf, so
                                // every value of that key receives the same column when the leaf
                                // is stamped.
                                JsonLevelKey item = parentLevelKey.GetChild(key);
                                if (item != null)
                                {
                                    item.AddNodeValue(value);
                                }
                            }

                            break;
                        }
                }
            }
        }

        private void WriteJsonLevelKey(JsonLevelKey rootLevelKey)
        {
            if (rootLevelKey.Type == JsonLevelType.RootNode)
            {
                this.currRow = this.startRow;
                this.currCol = this.startCol;
                // Stamping the root value's column lets a scalar root be written at startCol even
                // though it has no header.
                rootLevelKey.Current.Column = this.currCol;
                List<JsonLevelKey> rootChildren = rootLevelKey.Children;

                if (rootChildren.Count == 0)
                {
                    return;
                }

                foreach (JsonLevelKey jsonLevelKey in rootChildren)
                {
                    if (jsonLevelKey.Type == JsonLevelType.StructureNode)
                    {
                        // Structures past the last worksheet column are skipped.
                        if (this.currCol > 16383)
                            continue;
                        int startCol = this.currCol;
                        this.WriteJsonLevelKeyStructureNode(jsonLevelKey);
                        // WriteJsonLevelKeyStructureNode leaves currRow one below the title it
                        // wrote. Stepping back restores the title row for the merge and for the
                        // next sibling.
                        this.currRow--;
                        // currCol - startCol is the number of columns the node's descendants used.
                        // Titles spanning two or more columns are merged across that width and
                        // centred.
                        if (this.currCol - startCol > 1)
                        {
                            this.cells.Merge(this.currRow, startCol, 1, this.currCol - startCol);
                            Range rt = this.cells.CreateRange(this.currRow, startCol, 1, this.currCol - startCol);
                            this.SetHeaderRangeStyle(rt, this.cells[this.currRow, startCol]);
                        }
                    }
                    else
                    {
                        this.WriteJsonLevelKeyLeafNode(jsonLevelKey);
                    }
                }

            }
            else if (rootLevelKey.Type == JsonLevelType.StructureNode)
            {
                int startCol = this.currCol;
                this.WriteJsonLevelKeyStructureNode(rootLevelKey);
                this.currRow--;
                if (this.currCol - startCol > 1)
                {
                    this.cells.Merge(this.currRow, startCol, 1, this.currCol - startCol);
                    Range rt = this.cells.CreateRange(this.currRow, startCol, 1, this.currCol - startCol);
                    this.SetHeaderRangeStyle(rt, this.cells[this.currRow, startCol]);
                }
            }
            else
            {
                this.WriteJsonLevelKeyLeafNode(rootLevelKey);
            }
            if (this.headerMaxRow <= this.currRow)
            {
                this.headerMaxRow = this.currRow;
            }
        }

        /// <summary>
        /// Writes the node's title at the cursor and stamps the current column on the node value
        /// and on each collected node value, so data written later lands under this title. currRow
        /// moves down one before the children are written and is not moved back here; every caller
        /// steps it back.
        /// </summary>
        private void WriteJsonLevelKeyStructureNode(JsonLevelKey structureNode)
        {
            if (this.currCol > 16383)
                return;
            Cell titleCell = this.cells[this.currRow, this.currCol];
            titleCell.Value = structureNode.LevelKey;
            structureNode.Current.Column = this.currCol;
            List<JsonValue> nodeValueList = structureNode.NodeValueList;

            foreach (JsonValue jsonValue in nodeValueList)
            {
                jsonValue.Column = this.currCol;
            }

            if (this.jsonOptions.TitleStyle != null)
            {
                titleCell.SetStyle(this.jsonOptions.TitleStyle);
            }

            List<JsonLevelKey> structChildren = structureNode.Children;
            // A structure with no child keys, such as one holding an empty array or object, still
            // takes one column. Its title is merged down to the last header row and the column
            // advances.
            if (structChildren.Count == 0)
            {
                if (this.headerMaxRow - this.currRow > 0)
                {
                    // The merged height is headerMaxRow - currRow + 1. For example, a title on
                    // startRow in a two-row header spans two rows.
                    this.cells.Merge(this.currRow, this.currCol, this.headerMaxRow - this.currRow + 1, 1);
                    Range rt = this.cells.CreateRange(this.currRow, this.currCol, this.headerMaxRow - this.currRow + 1, 1);
                    this.SetHeaderRangeStyle(rt, titleCell);
                }

                if (this.currCol > this.headerMaxCol)
                {
                    this.headerMaxCol = this.currCol;
                }
                this.currCol++;
            }

            this.currRow++;

            foreach (JsonLevelKey jsonLevelKey in structChildren)
            {
                if (jsonLevelKey.Type == JsonLevelType.StructureNode)
                {
                    // Nested structures that start past the last worksheet column are skipped, as
                    // at the root.
                    if (this.currCol > 16383)
                        continue;
                    int startCol = this.currCol;
                    this.WriteJsonLevelKeyStructureNode(jsonLevelKey);
                    this.currRow--;

                    if (this.currCol - startCol > 1)
                    {
                        this.cells.Merge(this.currRow, startCol, 1, this.currCol - startCol);
                        Range rt = this.cells.CreateRange(this.currRow, startCol, 1, this.currCol - startCol);
                        this.SetHeaderRangeStyle(rt, this.cells[this.currRow, startCol]);
                    }
                }
                else
                {
                    this.WriteJsonLevelKeyLeafNode(jsonLevelKey);
                }
            }
        }

        /// <summary>
        /// Columns are stamped before the column limit check. Values of keys beyond the last
        /// worksheet column still get a column above 16383, and the value writers then skip them.
        /// </summary>
        private void WriteJsonLevelKeyLeafNode(JsonLevelKey leafNode)
        {
            leafNode.Current.Column = this.currCol;
            List<JsonValue> nodeValueList = leafNode.NodeValueList;
            foreach (JsonValue jsonValue in nodeValueList)
            {
                jsonValue.Column = this.currCol;
            }
            if (this.currCol > 16383)
                return;
            Cell currCell = this.cells[this.currRow, this.currCol];
            currCell.Value = leafNode.LevelKey;

            if (this.jsonOptions.TitleStyle != null)
            {
                currCell.SetStyle(this.jsonOptions.TitleStyle);
            }

            if (this.currCol > this.headerMaxCol)
            {
                this.headerMaxCol = this.currCol;
            }

            // Leaf titles above the last header row are merged down to it. In {"a":1,"b":{"c":2}},
            // title a spans both header rows while c sits only on the second.
            if (this.headerMaxRow - this.currRow > 0)
            {
                this.cells.Merge(this.currRow, this.currCol, this.headerMaxRow - this.currRow + 1, 1);
                Range rt = this.cells.CreateRange(this.currRow, this.currCol, this.headerMaxRow - this.currRow + 1, 1);
                this.SetHeaderRangeStyle(rt, currCell);
            }

            this.currCol++;
        }

        /// <summary>
        /// Writes each element starting at the current row and returns the last row used. When
        /// fromArray is set, IgnoreNull skips null entries and null objects, and the cursor moves
        /// one extra row after each written element except the last by index, so elements stack one
        /// per row. For example, [{"a":1},{"a":2}] starting at row 4 writes rows 4 and 5 and
        /// returns 5.
        /// </summary>
        private int WriteJsonArray(JsonArray jsonAarray, int row, int column, bool fromArray)
        {
            int currRow = row;
            int size = jsonAarray._Value.Count;
            int currIndex = 0;
            foreach (JsonValue jsonValue in jsonAarray._Value)
            {
                bool isArray = jsonValue.Type == JsonValueType.IsArray;
                bool isNullOrObject = false;
                if (fromArray && this.jsonOptions.IgnoreNull)
                {
                    if (jsonValue.Type == JsonValueType.IsNull)
                    {
                        isNullOrObject = true;
                    }
                    else if (jsonValue.Type == JsonValueType.IsObject)
                    {
                        if (((JsonObject)jsonValue).IsNull)
                        {
                            isNullOrObject = true;
                        }
                    }
                }
                if (!isNullOrObject)
                {
                    currRow = this.WriteJsonValues(jsonValue, currRow, isArray);
                    if (fromArray && currIndex < size - 1)
                    {
                        currRow++;
                    }
                }

                currIndex++;
            }

            return currRow;
        }

        /// <summary>
        /// Every attribute starts on the same row, so sibling values share a row in their stamped
        /// columns. maxCol holds the largest row any attribute returned; with fromArray, each
        /// result is advanced one row first. For example, {"k":["x","y"],"n":1} at row 4 writes x
        /// at 4, y at 5 and n at 4, and returns 5.
        /// </summary>
        private int WriteJsonObject(JsonObject jsonObject, int row, int column, bool fromArray)
        {
            int maxCol = row;
            foreach (JsonObjectAttribute pair in jsonObject._attrs)
            {
                int currRow = row;
                JsonValue value = pair._value;
                bool isArray = value.Type == JsonValueType.IsArray;

                currRow = this.WriteJsonValues(value, currRow, isArray);

                if (fromArray)
                {
                    currRow++;
                }

                if (currRow > maxCol) maxCol = currRow;
            }

            return maxCol;
        }

        /// <summary>
        /// Returns the row the next value should use. Leaves are written at their stamped Column,
        /// and dates and numbers prefer their own format over the options format. Unhandled types
        /// return -1.
        /// </summary>
        private int WriteJsonValues(JsonValue value, int row, bool fromArray)
        {
            switch (value.Type)
            {
                case JsonValueType.IsArray:
                    return this.WriteJsonArray((JsonArray)value, row, value.Column, fromArray);
                case JsonValueType.IsObject:
                    return this.WriteJsonObject((JsonObject)value, row, value.Column, fromArray);
                case JsonValueType.IsDateTime:
                    JsonDateTime jd = (JsonDateTime)value;
                    string strDateFormat = string.IsNullOrEmpty(jd._Format) ? jsonOptions.DateFormat : jd._Format;

                    return WriteValue(jd._Value, strDateFormat, row, value.Column, fromArray);
                case JsonValueType.IsNumber:
                    JsonNumber jn = (JsonNumber)value;
                    string strNumberFormat = string.IsNullOrEmpty(jn._Format) ? jsonOptions.NumberFormat : jn._Format;

                    return WriteValue(jn._Value, strNumberFormat, row, value.Column, fromArray);
                case JsonValueType.IsString:
                    return WriteStringValue(value, row, value.Column, fromArray);
                case JsonValueType.IsNull:
                case JsonValueType.IsBoolean:
                    return WriteNullBooleanValue(value, row, fromArray);
                default:
                    return -1;
            }
        }

        private int WriteNullBooleanValue(JsonValue value, int row, bool fromArray)
        {
            // A column above the last worksheet column, or below zero, writes nothing. The row is
            // still advanced as usual, so the caller's row count is unaffected; WriteValue and
            // WriteStringValue follow the same rule.
            if (value.Column > 16383)
            {
                return fromArray ? row + 1 : row;
            }

            if (!(value.Column < 0))
            {
                Cell currCell = this.cells[row, value.Column];
                currCell.PutValue(value.Value);
            }

            return fromArray ? row + 1 : row;
        }
        /// <summary>
        /// The format is set as a custom number format on the cell's existing style, and only when
        /// it is non-empty.
        /// </summary>
        private int WriteValue(object value, string format, int row, int column, bool fromArray)
        {
            if (column > 16383)
            {
                return fromArray ? row + 1 : row;
            }

            if (!(column < 0))
            {
                Cell currCell = this.cells[row, column];
                currCell.PutValue(value);
                if (!string.IsNullOrEmpty(format))
                {
                    Style nullStyle = currCell.GetStyle();
                    nullStyle.Custom = format;
                    currCell.SetStyle(nullStyle);
                }
            }

            return fromArray ? row + 1 : row;
        }
        private int WriteStringValue(JsonValue value, int row, int column, bool fromArray)
        {
            if (column > 16383)
            {
                return fromArray ? row + 1 : row;
            }

            if (!(column < 0))
            {

                string str = (string)value.Value;
                // Without ConvertNumericOrDate the raw string is stored. Otherwise parsed
                // booleans, dates and numbers are stored typed, and anything unparsed stays text.
                if (!this.jsonOptions.ConvertNumericOrDate)
                {
                    cells[row, column].PutValue(str);
                }
                else
                {
                    ParsedInfo info = FormattingHelper.Parse(str, this.cells.Sheets.Workbook.Settings.FormatRelInfo);
                    if (info != null)
                    {
                        switch (info.ValueType)
                        {
                            case CellValueType.IsNumeric:
                                bool isNumValue = true;
                                // Numeric strings stay text when they are longer than 17
                                // characters, or when they have more than two characters and start
                                // with '0' not followed by '.'. So "0071" stays text, while "0.25"
                                // and two-character strings such as "07" still convert.
                                if (str.Length > 2)
                                {
                                    if (str.Length > 17)
                                    {
                                        isNumValue = false;
                                    }
                                    else if (str[0] == '0' && str[1] != '.')
                                    {
                                        isNumValue = false;
                                    }
                                }
                                if (isNumValue)
                                {
                                    // For converted strings, the options number format takes
                                    // precedence over the format detected by the parser.
                                    string numFormat = string.IsNullOrEmpty(jsonOptions.NumberFormat) ? info.Format : jsonOptions.NumberFormat;

                                    return WriteValue(info.Value, numFormat, row, column, fromArray);
                                }
                                else
                                {
                                    cells[row, column].PutValue(str);
                                }
                                break;
                            case CellValueType.IsDateTime:

                                string strDateFormat = string.IsNullOrEmpty(this.jsonOptions.DateFormat) ? info.Format : this.jsonOptions.DateFormat;

                                return WriteValue(info.Value, strDateFormat, row, column, fromArray);
                            case CellValueType.IsBool:
                                cells[row, column].PutValue((bool)info.Value);
                                break;
                            default:
                                cells[row, column].PutValue(str);
                                break;
                        }
                    }
                    else
                    {
                        cells[row, column].PutValue(str);
                    }
                }
            }
            return fromArray ? row + 1 : row;
        }

        /// <summary>
        /// Copies the style of the title cell passed in, including any TitleStyle already applied.
        /// It adds centred horizontal and vertical alignment and text wrapping, then applies the
        /// result to the whole merged range.
        /// </summary>
        private void SetHeaderRangeStyle(Range currRange, Cell currCell)
        {
            Style currStyle = currCell.GetStyle();
            currStyle.HorizontalAlignment = TextAlignmentType.Center;
            currStyle.VerticalAlignment = TextAlignmentType.Center;
            currStyle.IsTextWrapped = true;
            currRange.SetStyle(currStyle);
        }
    }
}
