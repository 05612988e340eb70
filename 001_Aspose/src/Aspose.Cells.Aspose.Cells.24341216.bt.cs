/// <summary>
/// Lays a JSON-like data tree out on a worksheet as a table, with a header block built from object
/// keys and values in rows below it. WriteTable runs two passes. First, BuildTitleTree merges the
/// keys of every object in every array into one ElementNode tree and gives each header a row by
/// nesting depth. WriteTitles then writes those headers and sets each data node's Ordinal to the
/// column its values go in. Second, WriteValue walks the data tree again and puts each primitive at
/// its Ordinal column, with arrays growing downward. The cursor fields are shared by both passes,
/// and titleBottomRow is initialized only in the constructor.
/// </summary>
internal sealed class JsonSheetWriter
{
    /// <summary>
    /// Target cell collection; every header write, merge, row deletion and value write goes through
    /// it.
    /// </summary>
    [FieldFlag]
    internal global::Aspose.Cells.Cells Sheet;
    /// <summary>
    /// Supplies the title style, the default date and number formats, and the IgnoreTitle,
    /// IgnoreNull and ConvertNumericOrDate switches.
    /// </summary>
    [FieldFlag]
    internal global::Aspose.Cells.Utility.JsonLayoutOptions Options;
    /// <summary>
    /// Top-left corner of the table: headers start on FirstRow, and the first header column is
    /// FirstColumn.
    /// </summary>
    internal int FirstRow;
    internal int FirstColumn;
    /// <summary>
    /// Write cursor shared by the header and data passes; WriteTitles resets it to FirstRow and
    /// FirstColumn before writing headers.
    /// </summary>
    private int currentRow;
    private int currentColumn;
    /// <summary>
    /// Lowest header row. It is raised while the title tree is built, then made inclusive by
    /// BuildTitleTree's decrement, and data starts on the row after it.
    /// </summary>
    private int titleBottomRow;
    /// <summary>
    /// Highest column index that has received a header cell.
    /// </summary>
    private int lastColumn;
    internal JsonSheetWriter(global::Aspose.Cells.Cells cells, int firstRow, int firstColumn, global::Aspose.Cells.Utility.JsonLayoutOptions options)
    {
        Sheet = cells;
        FirstRow = firstRow;
        FirstColumn = firstColumn;
        titleBottomRow = firstRow;
        lastColumn = firstColumn;
        Options = options;
    }
    /// <summary>
    /// Returns two values: the row returned by the data pass, and the column just past the last
    /// header written (FirstColumn when the root has no named children).
    /// </summary>
    internal int[] WriteTable(DataNode root)
    {
        ElementNode titleRoot = BuildTitleTree(root);
        WriteTitles(titleRoot);
        // Headers are always written first because that pass assigns the Ordinals the data pass
        // reads. With IgnoreTitle they are then deleted; WriteTitles has left currentRow back at
        // FirstRow, so data starts where the headers were.
        if (Options.IgnoreTitle)
        {
            Sheet.DeleteRows(FirstRow, titleBottomRow - FirstRow + 1);
        }
        else
        {
            // Example: headers on rows 0 and 1 give titleBottomRow 1, so data begins on row 2.
            currentRow = titleBottomRow + 1;
        }
        bool isArray = root.GetKind() == ValueKind2.IsArray;
        // A top-level array passes true, so its elements go on successive rows.
        currentRow = WriteValue(root, currentRow, isArray);
        Sheet.Worksheet.AutoFitColumns();
        return new int[] { currentRow, currentColumn };
    }
    /// <summary>
    /// titleBottomRow starts at FirstRow and is raised to the deepest node index, so it briefly
    /// holds FirstRow plus the depth. The decrement below then sets it to FirstRow plus the depth minus one. For
    /// example, FirstRow 0 with nesting depth 2 gives row 1 as the bottom header row.
    /// </summary>
    private ElementNode BuildTitleTree(DataNode root)
    {
        ElementNode node = new ElementNode(ElementNodeKind.Root);
        node.SetName(string.Empty);
        // The root holds the whole data tree as its item, so WriteTitles can give the root
        // FirstColumn as its Ordinal.
        node.item = root;
        node.index = FirstRow;
        if (root.GetKind() == ValueKind2.IsArray)
        {
            CollectArrayTitles((ArrayNode)root, node);
        }
        else if (root.GetKind() == ValueKind2.IsObject)
        {
            CollectObjectTitles((NamedValueList)root, node);
        }
        else
        {
            // A primitive root gets no children, so titleBottomRow ends at FirstRow - 1 and the
            // value is written on FirstRow at FirstColumn.
            node.AddItem(root);
        }

        titleBottomRow--;
        return node;
    }
    /// <summary>
    /// Merges every element of an array into one node. An array of objects yields the union of
    /// their keys as a single set of columns. Nested arrays are flattened into the same node, and
    /// primitives are stored as items that receive the node's column later.
    /// </summary>
    private void CollectArrayTitles(ArrayNode array, ElementNode node)
    {
        foreach (DataNode element in array.Items)
        {
            if (IsPrimitive(element))
            {
                // A named array holding only primitives turns its Group node into a Value node,
                // giving one column with one value per row; for example, "tags": ["a","b"] becomes
                // one "tags" column. The Root node's context is never changed here.
                if (node.GetContext() == ElementNodeKind.Group && HasOnlyPrimitives(array))
                {
                    node.SetContext(ElementNodeKind.Value);
                }

                node.AddItem(element);
            }
            else if (element.GetKind() == ValueKind2.IsObject)
            {
                CollectObjectTitles((NamedValueList)element, node);
            }
            else if (element.GetKind() == ValueKind2.IsArray)
            {
                CollectArrayTitles((ArrayNode)element, node);
            }
        }

        // A node that collected both loose primitives and named children can't be a single column,
        // so it reverts to Group. Its primitives then share the group title's column.
        if (node.GetContext() == ElementNodeKind.Value && node.GetItems().Count > 0 && node.GetChildren().Count > 0)
        {
            node.SetContext(ElementNodeKind.Group);
        }
    }
    private bool IsPrimitive(DataNode node)
    {
        switch (node.GetKind())
        {
            case ValueKind2.IsNull:
            case ValueKind2.IsBoolean:
            case ValueKind2.IsNumber:
            case ValueKind2.IsString:
            case ValueKind2.IsDateTime:
                return true;
            default:
                return false;
        }
    }
    /// <summary>
    /// Returns true when no element is an array or object; an empty array also returns true.
    /// </summary>
    private static bool HasOnlyPrimitives(ArrayNode array)
    {
        foreach (DataNode element in array.Items)
        {
            if (element.GetKind() == ValueKind2.IsArray || element.GetKind() == ValueKind2.IsObject)
            {
                return false;
            }
        }

        return true;
    }
    /// <summary>
    /// Each key gets one child per parent. The first occurrence creates the child one row below the
    /// parent and records the name with AddFlag. Later occurrences, such as the same key in the
    /// next array element, merge into the child found by FindChild.
    /// </summary>
    private void CollectObjectTitles(NamedValueList list, ElementNode node)
    {
        foreach (NamedNode entry in list.Entries)
        {
            string name = entry.Name;
            DataNode value = entry.Value;
            switch (value.GetKind())
            {
                case ValueKind2.IsArray:
                    if (!node.HasFlag(name))
                    {
                        ElementNode arrayNode = new ElementNode(ElementNodeKind.Group);
                        arrayNode.SetName(name);
                        arrayNode.item = value;
                        arrayNode.index = node.index + 1;
                        // Keeps titleBottomRow at the deepest index seen; for example, a parent at
                        // index 0 gives this child 1, which raises titleBottomRow from 0 to 1.
                        if (arrayNode.index > titleBottomRow)
                        {
                            titleBottomRow = arrayNode.index;
                        }

                        node.AddFlag(name);
                        node.AddChild(arrayNode);
                        ArrayNode array = (ArrayNode)value;
                        CollectArrayTitles(array, arrayNode);
                        break;
                    }

                    ElementNode existingArray = node.FindChild(name);
                    if (existingArray != null)
                    {
                        // A key first seen with a primitive value and later with an array becomes
                        // a Group, because it now has nested content.
                        if (existingArray.GetContext() == ElementNodeKind.Value)
                        {
                            existingArray.SetContext(ElementNodeKind.Group);
                        }

                        CollectArrayTitles((ArrayNode)value, existingArray);
                    }

                    break;
                case ValueKind2.IsObject:
                    if (!node.HasFlag(name))
                    {
                        ElementNode objectNode = new ElementNode(ElementNodeKind.Group);
                        objectNode.SetName(name);
                        objectNode.item = value;
                        objectNode.index = node.index + 1;
                        if (objectNode.index > titleBottomRow)
                        {
                            titleBottomRow = objectNode.index;
                        }

                        node.AddFlag(name);
                        node.AddChild(objectNode);
                        CollectObjectTitles((NamedValueList)value, objectNode);
                        break;
                    }

                    ElementNode existingObject = node.FindChild(name);
                    if (existingObject != null)
                    {
                        // Same promotion as for arrays, when an object value follows a primitive
                        // one.
                        if (existingObject.GetContext() == ElementNodeKind.Value)
                        {
                            existingObject.SetContext(ElementNodeKind.Group);
                        }

                        CollectObjectTitles((NamedValueList)value, existingObject);
                    }

                    break;
                case ValueKind2.IsNull:
                case ValueKind2.IsBoolean:
                case ValueKind2.IsNumber:
                case ValueKind2.IsString:
                case ValueKind2.IsDateTime:
                    if (!node.HasFlag(name))
                    {
                        ElementNode valueNode = new ElementNode(ElementNodeKind.Value);
                        valueNode.SetName(name);
                        valueNode.item = value;
                        valueNode.index = node.index + 1;
                        if (valueNode.index > titleBottomRow)
                        {
                            titleBottomRow = valueNode.index;
                        }

                        // The first value is kept as an item so the title writers can give it this
                        // header's column.
                        valueNode.AddItem(value);
                        node.AddFlag(name);
                        node.AddChild(valueNode);
                        break;
                    }

                    ElementNode existingValue = node.FindChild(name);
                    if (existingValue != null)
                    {
                        // Each repeated primitive key adds its value, so every occurrence gets the
                        // same column; under a Group child the value takes the group title's
                        // column.
                        existingValue.AddItem(value);
                    }

                    break;
            }
        }
    }
    /// <summary>
    /// Writes the header block from the title tree and sets each data node's Ordinal to its target
    /// column. WriteTable calls this only with the root; the Group and Value branches handle any
    /// other node passed in.
    /// </summary>
    private void WriteTitles(ElementNode node)
    {
        if (node.GetContext() == ElementNodeKind.Root)
        {
            currentRow = FirstRow;
            currentColumn = FirstColumn;
            // The root's Ordinal is set before the early return, so a primitive root still has a
            // column.
            node.item.Ordinal = currentColumn;
            System.Collections.Generic.List<ElementNode> children = node.GetChildren();
            if (children.Count == 0) return;

            foreach (ElementNode child in children)
            {
                if (child.GetContext() == ElementNodeKind.Group)
                {
                    int startColumn = currentColumn;
                    WriteGroupTitle(child);
                    // WriteGroupTitle returns with currentRow one row deeper than it started;
                    // stepping back restores this title's row for the merge.
                    currentRow--;
                    // A group spanning several leaf columns has its title merged and centered
                    // across them; for example, startColumn 2 with currentColumn 5 merges three
                    // cells on this row.
                    if (currentColumn - startColumn > 1)
                    {
                        Sheet.Merge(currentRow, startColumn, 1, currentColumn - startColumn);
                        global::Aspose.Cells.Range range = Sheet.CreateRange(currentRow, startColumn, 1, currentColumn - startColumn);
                        CenterRange(range, Sheet[currentRow, startColumn]);
                    }
                }
                else
                {
                    WriteValueTitle(child);
                }
            }
        }
        else if (node.GetContext() == ElementNodeKind.Group)
        {
            int startColumn = currentColumn;
            WriteGroupTitle(node);
            currentRow--;
            if (currentColumn - startColumn > 1)
            {
                Sheet.Merge(currentRow, startColumn, 1, currentColumn - startColumn);
                global::Aspose.Cells.Range range = Sheet.CreateRange(currentRow, startColumn, 1, currentColumn - startColumn);
                CenterRange(range, Sheet[currentRow, startColumn]);
            }
        }
        else
        {
            WriteValueTitle(node);
        }

        // Raises titleBottomRow to currentRow if it is lower, so data placed after titleBottomRow
        // never starts on a header row.
        if (titleBottomRow <= currentRow)
        {
            titleBottomRow = currentRow;
        }
    }
    /// <summary>
    /// Writes one group title at the cursor, then its children one row lower. It returns with
    /// currentRow one more than on entry, and currentColumn advanced past the leaf columns beneath
    /// it.
    /// </summary>
    private void WriteGroupTitle(ElementNode node)
    {
        // 16383 is the last column index of an Excel worksheet. Past it nothing is written, but
        // currentRow still moves so the caller's decrement stays balanced.
        if (currentColumn > 16383)
        {
            currentRow++;
            return;
        }

        global::Aspose.Cells.Cell cell = Sheet[currentRow, currentColumn];
        cell.Value = node.GetName();
        node.item.Ordinal = currentColumn;
        // Primitives merged under this name take the title's column, which is also the first
        // child's column.
        foreach (DataNode item in node.GetItems())
        {
            item.Ordinal = currentColumn;
        }

        if (Options.TitleStyle != null)
        {
            cell.SetStyle(Options.TitleStyle);
        }

        System.Collections.Generic.List<ElementNode> children = node.GetChildren();
        // A group with no children, such as an empty array or object, takes one column of its own.
        // For example, a title on row 0 with titleBottomRow 2 is merged over rows 0 to 2.
        if (children.Count == 0)
        {
            if (titleBottomRow - currentRow > 0)
            {
                Sheet.Merge(currentRow, currentColumn, titleBottomRow - currentRow + 1, 1);
                global::Aspose.Cells.Range range = Sheet.CreateRange(currentRow, currentColumn, titleBottomRow - currentRow + 1, 1);
                CenterRange(range, cell);
            }

            if (currentColumn > lastColumn)
            {
                lastColumn = currentColumn;
            }

            currentColumn++;
        }

        currentRow++;
        foreach (ElementNode child in children)
        {
            if (child.GetContext() == ElementNodeKind.Group)
            {
                // Child groups are written only while columns remain; WriteValueTitle checks the
                // limit itself.
                if (currentColumn <= 16383)
                {
                    int startColumn = currentColumn;
                    WriteGroupTitle(child);
                    currentRow--;
                    if (currentColumn - startColumn > 1)
                    {
                        Sheet.Merge(currentRow, startColumn, 1, currentColumn - startColumn);
                        global::Aspose.Cells.Range range = Sheet.CreateRange(currentRow, startColumn, 1, currentColumn - startColumn);
                        CenterRange(range, Sheet[currentRow, startColumn]);
                    }
                }
            }
            else
            {
                WriteValueTitle(child);
            }
        }
    }
    /// <summary>
    /// Ordinals are assigned before the column-limit check. Values beyond column 16383 still get an
    /// Ordinal, and the value writers skip them later.
    /// </summary>
    private void WriteValueTitle(ElementNode node)
    {
        node.item.Ordinal = currentColumn;
        foreach (DataNode item in node.GetItems())
        {
            item.Ordinal = currentColumn;
        }

        if (currentColumn > 16383)
            return;

        global::Aspose.Cells.Cell cell = Sheet[currentRow, currentColumn];
        cell.Value = node.GetName();
        if (Options.TitleStyle != null)
        {
            cell.SetStyle(Options.TitleStyle);
        }

        if (currentColumn > lastColumn)
        {
            lastColumn = currentColumn;
        }

        // The leaf title is merged down through the remaining header rows; for example, a title on
        // row 1 with titleBottomRow 2 spans rows 1 and 2.
        if (titleBottomRow - currentRow > 0)
        {
            Sheet.Merge(currentRow, currentColumn, titleBottomRow - currentRow + 1, 1);
            global::Aspose.Cells.Range range = Sheet.CreateRange(currentRow, currentColumn, titleBottomRow - currentRow + 1, 1);
            CenterRange(range, cell);
        }

        currentColumn++;
    }
    /// <summary>
    /// Writes an array's elements downward and returns the row where the last written element
    /// ended. When isArray is true, each element after the first starts one row below where the
    /// previous one ended.
    /// </summary>
    private int WriteArrayValues(ArrayNode array, int row, int column, bool isArray)
    {
        int nextRow = row;
        int count = array.Items.Count;
        int position = 0;
        foreach (DataNode element in array.Items)
        {
            bool elementIsArray = element.GetKind() == ValueKind2.IsArray;
            bool skip = false;
            // With IgnoreNull, null elements and empty objects are skipped without using a row.
            // position still counts them, so the advance depends on the index in the whole array:
            // for [1, null], the row still advances after 1.
            if (isArray && Options.IgnoreNull)
            {
                switch (element.GetKind())
                {
                    case ValueKind2.IsNull:
                        skip = true;
                        break;
                    case ValueKind2.IsObject:
                        if (((NamedValueList)element).IsEmpty())
                        {
                            skip = true;
                        }

                        break;
                }
            }

            if (!skip)
            {
                nextRow = WriteValue(element, nextRow, elementIsArray);
                if (isArray && position < count - 1)
                {
                    nextRow++;
                }
            }

            position++;
        }

        return nextRow;
    }
    /// <summary>
    /// Every entry starts on the same row, so one record fills one row. Nested arrays grow
    /// downward, and the largest end row is returned so the next record starts below the tallest
    /// entry. For example, {"a":1,"b":[10,20,30]} at row 5 puts a on row 5, b on rows 5 to 7, and
    /// returns 7.
    /// </summary>
    private int WriteObjectValues(NamedValueList list, int row, int column, bool isArray)
    {
        int nextRow;
        int maxRow = row;
        foreach (NamedNode entry in list.Entries)
        {
            nextRow = row;
            DataNode value = entry.Value;
            bool valueIsArray = value.GetKind() == ValueKind2.IsArray;
            nextRow = WriteValue(value, nextRow, valueIsArray);
            if (isArray)
            {
                nextRow++;
            }

            if (nextRow > maxRow)
            {
                maxRow = nextRow;
            }
        }

        return maxRow;
    }
    /// <summary>
    /// Dispatches on node kind; each writer uses the node's Ordinal as the column and returns the
    /// row to continue from. Any other kind returns -1.
    /// </summary>
    private int WriteValue(DataNode node, int row, bool isArray)
    {
        switch (node.GetKind())
        {
            case ValueKind2.IsArray:
                return WriteArrayValues((ArrayNode)node, row, node.Ordinal, isArray);
            case ValueKind2.IsObject:
                return WriteObjectValues((NamedValueList)node, row, node.Ordinal, isArray);
            case ValueKind2.IsDateTime:
                {
                    JsonDateTime date = (JsonDateTime)node;
                    // A format stored on the node takes precedence over the default in Options.
                    string dateFormat = string.IsNullOrEmpty(date.Format) ? Options.DateFormat : date.Format;
                    return WriteFormattedValue(date.Value, dateFormat, row, node.Ordinal, isArray);
                }
            case ValueKind2.IsNumber:
                {
                    NumberConstant number = (NumberConstant)node;
                    string numberFormat = string.IsNullOrEmpty(number.Label) ? Options.NumberFormat : number.Label;
                    return WriteFormattedValue(number.Value, numberFormat, row, node.Ordinal, isArray);
                }
            case ValueKind2.IsString:
                return WriteStringValue(node, row, node.Ordinal, isArray);
            case ValueKind2.IsNull:
            case ValueKind2.IsBoolean:
                return WriteSimpleValue(node, row, isArray);
            default:
                return -1;
        }
    }
    /// <summary>
    /// This return rule is shared by all value writers: the same row when isArray is false, the
    /// next row when it is true. A column outside 0..16383 writes nothing but returns the same way.
    /// </summary>
    private int WriteSimpleValue(DataNode node, int row, bool isArray)
    {
        if (node.Ordinal > 16383)
        {
            if (!isArray)
                return row;

            return row + 1;
        }

        if (node.Ordinal < 0)
        {
            if (!isArray)
                return row;

            return row + 1;
        }

        if (node.Ordinal >= 0)
        {
            Sheet[row, node.Ordinal].PutValue(node.GetValue());
        }

        if (!isArray)
            return row;

        return row + 1;
    }
    private int WriteFormattedValue(object value, string format, int row, int column, bool isArray)
    {
        if (column > 16383)
        {
            if (!isArray)
                return row;

            return row + 1;
        }

        if (column < 0)
        {
            if (!isArray)
                return row;

            return row + 1;
        }

        global::Aspose.Cells.Cell cell = Sheet[row, column];
        cell.PutValue(value);
        // A null or empty format leaves the cell's existing number format as it is.
        if (!string.IsNullOrEmpty(format))
        {
            global::Aspose.Cells.Style style = cell.GetStyle();
            style.Custom = format;
            cell.SetStyle(style);
        }

        if (!isArray)
            return row;

        return row + 1;
    }
    private int WriteStringValue(DataNode node, int row, int column, bool isArray)
    {
        if (column > 16383)
        {
            if (!isArray)
                return row;

            return row + 1;
        }

        if (column < 0)
        {
            if (!isArray)
                return row;

            return row + 1;
        }

        string text = (string)node.GetValue();
        // Without ConvertNumericOrDate, the text is stored unchanged.
        if (!Options.ConvertNumericOrDate)
        {
            Sheet[row, column].PutValue(text);
            if (!isArray)
                return row;

            return row + 1;
        }

        // Otherwise the text is parsed using the workbook's culture settings; a null result is
        // stored as text.
        CellItem parsed = CellFormatHelper2.TryFindStyle(text, Sheet.GetSheets().GetWorkbook().Settings.GetCultureContext());
        if (parsed != null)
        {
            global::Aspose.Cells.CellValueType valueType = parsed.GetValueType();
            switch (valueType)
            {
                case global::Aspose.Cells.CellValueType.IsNumeric:
                    bool keepNumber = true;
                    // Numeric text stays text when it is longer than 17 characters, or when it is
                    // longer than 2 characters and starts with 0 not followed by a dot. So "007"
                    // stays text, while "0.5" and "05" become numbers.
                    if (text.Length > 2)
                    {
                        if (text.Length > 17)
                        {
                            keepNumber = false;
                        }
                        else if (text[0] == '0' && text[1] != '.')
                        {
                            keepNumber = false;
                        }
                    }

                    if (keepNumber)
                    {
                        // Here a non-empty Options.NumberFormat takes precedence over the parsed
                        // format, the reverse of WriteValue, where the node's own format wins.
                        string numberFormat = string.IsNullOrEmpty(Options.NumberFormat) ? parsed.GetNumberFormat() : Options.NumberFormat;
                        return WriteFormattedValue(parsed.GetValue(), numberFormat, row, column, isArray);
                    }

                    Sheet[row, column].PutValue(text);
                    if (!isArray)
                        return row;

                    return row + 1;
                case global::Aspose.Cells.CellValueType.IsDateTime:
                    {
                        string dateFormat = string.IsNullOrEmpty(Options.DateFormat) ? parsed.GetNumberFormat() : Options.DateFormat;
                        return WriteFormattedValue(parsed.GetValue(), dateFormat, row, column, isArray);
                    }
                case global::Aspose.Cells.CellValueType.IsBool:
                    Sheet[row, column].PutValue((bool)parsed.GetValue());
                    if (!isArray)
                        return row;

                    return row + 1;
                default:
                    Sheet[row, column].PutValue(text);
                    if (!isArray)
                        return row;

                    return row + 1;
            }
        }

        Sheet[row, column].PutValue(text);
        if (!isArray)
            return row;

        return row + 1;
    }
    /// <summary>
    /// Copies the anchor cell's style, including any title style, with centered and wrapped text to
    /// the whole range, so a merged header keeps the title's look.
    /// </summary>
    private void CenterRange(global::Aspose.Cells.Range range, global::Aspose.Cells.Cell cell)
    {
        global::Aspose.Cells.Style style = cell.GetStyle();
        style.HorizontalAlignment = global::Aspose.Cells.TextAlignmentType.Center;
        style.VerticalAlignment = global::Aspose.Cells.TextAlignmentType.Center;
        style.IsTextWrapped = true;
        range.SetStyle(style);
    }
}
