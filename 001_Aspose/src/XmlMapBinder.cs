/*
 * Imports XML data read by a ScriptBuilder into the workbook. ImportXml picks the existing maps
 * whose XML path equals the root's prefixed name. With none, it creates a map and a new table at
 * (sr, sc); with one, or with a best match from GetBestMap, it binds that map to a data connection
 * and refills every table and single cell bound to it across all sheets. ClearReaderProperties
 * loads the per-path states and the column order that the writers and CountRows share, so it must
 * run first. Repeated values are stacked, so each path holding more than one value pushes later
 * repeated groups further down.
 */
using System;
using System.Collections;
using System.Globalization;
using System.IO;

using Aspose.Cells;
using Aspose.Cells.Tables;

/// <summary>
/// A helper class for importing xml data to worksheet.
/// </summary>
internal sealed class XmlMapBinder
{
    [FieldFlag]
    private Workbook m_CurrWorkbook;
    [FieldFlag]
    private Worksheet m_CurrWorksheet;
    private int sr;
    private int sc;
    [FieldFlag]
    private XmlMapCollection m_Maps;
    private ScriptBuilder m_Reader;
    private Hashtable table_columns;
    private Hashtable m_RootElements;

    /// <summary>
    /// sr and sc name the target cell: a newly created table puts its header row at sr and its data
    /// from sr + 1, starting at column sc, and GetBestMap uses the same cell to choose among
    /// several maps. The reader is built over the stream with the namespaces of the workbook's
    /// existing maps.
    /// </summary>
    internal XmlMapBinder(Stream sdr, Workbook wb, Worksheet st, int r, int c)
    {
        m_CurrWorkbook = wb;
        m_CurrWorksheet = st;
        sr = r;
        sc = c;
        m_Maps = wb.Worksheets.XmlMaps;
        m_Reader = new ScriptBuilder(sdr, m_Maps.GetNs());
    }

    /// <summary>
    /// Key used for a map entry whose text has no separator; it is compared with each state's
    /// content when a bound column or cell is filled.
    /// </summary>
    private static readonly string Undected = ScriptBuilder.rootKey;

    /// <summary>
    /// Imports the xml data.
    /// </summary>
    /// <param name="dataTable">name of the xml data source</param>
    public void ImportXml(string dataTable)
    {
        // An input with no root element imports nothing and leaves the workbook unchanged.
        if (!m_Reader.HasRoot())
            return;

        ArrayList mainMaps;
        XmlMap map;
        // Candidate maps are those whose XML path equals this prefixed name exactly.
        string tableName = m_Reader.GetPrefixedName();

        mainMaps = new ArrayList();
        foreach (XmlMap wm in m_Maps)
        {
            if (wm.GetXmlPath().Equals(tableName))
                mainMaps.Add(wm);
        }

        // Must run before any of the writers below, because it loads the per-path states and the
        // column order they all read.
        ClearReaderProperties();

        /*no map found, create a new xml map*/
        if (mainMaps.Count == 0)
            CreateMapAndTable(dataTable);
        //one corresponding map found, use this map do importation
        else if (mainMaps.Count == 1)
            BindMap((XmlMap)mainMaps[0], dataTable);
        else// multiple maps corresponding to the data structure are found
        {//search the best match map
            // With several candidates, a map is used only if it is tied to a table or cell at (sr,
            // sc); if none is, nothing is imported.
            map = GetBestMap(mainMaps, m_CurrWorksheet, sr, sc);

            //best match is found, use this map do importation
            if (map != null)
                BindMap(map, dataTable);
        }
    }

    /// <summary>
    /// table_columns maps each XML path to an ArrayList of TextOutputState, and m_RootElements maps
    /// each path to an int that fixes its column order.
    /// </summary>
    void ClearReaderProperties()
    {
        table_columns = m_Reader.GetKeyedEntries();
        m_RootElements = m_Reader.GetIndexedEntries();
    }

    /// <summary>
    /// Binds the xml map to a data connection and refreshes its cells.
    /// </summary>
    /// <param name="map">xml map</param>
    /// <param name="dataTable">name of the xml data source</param>
    private void BindMap(XmlMap map, string dataTable)
    {
        // An existing binding keeps its connection and only updates the source name. Otherwise a
        // new XML connection is added, and a binding marked as bound with that connection's id is
        // attached to the map. Either way, every table and cell tied to the map is refilled
        // afterwards.
        if (map.DataBinding != null)
        {
            int connectionId = map.DataBinding.GetConnectionId();
            m_CurrWorkbook.DataConnections.UpdateXmlConnection(connectionId, dataTable);
        }
        else
        {
            int index = m_CurrWorkbook.DataConnections.AddXmlConnection(dataTable);
            int connectionId = m_CurrWorkbook.DataConnections[index].ConnectionId;
            map.SetDataBinding(new XmlDataBinding(m_CurrWorkbook.Worksheets, map));
            map.DataBinding.SetConnectionId(connectionId);
            map.DataBinding.SetBound(true);
        }
        RefreshMap(map, m_CurrWorkbook.Worksheets);
    }

    /// <summary>
    /// Creates a new xml map and a new list object for it.
    /// </summary>
    /// <param name="dataTable">name of the xml data source</param>
    private void CreateMapAndTable(string dataTable)
    {
        // map.DataBinding is read without a null check, so the map AddMap returns must already
        // carry a binding; the new table takes over its connection id.
        int mapIndex = m_Maps.AddMap(dataTable, m_Reader);
        XmlMap map = m_Maps[mapIndex];
        int tableIndex = m_CurrWorksheet.GetListObjects().AddEmpty();
        ListObject listObject = m_CurrWorksheet.ListObjects[tableIndex];
        listObject.SetConnectionId(map.DataBinding.GetConnectionId());
        WriteMapToTable(map, listObject);
    }

    /// <summary>
    /// Writes the xml data of the map into a new list object.
    /// </summary>
    /// <param name="map">xml map</param>
    /// <param name="listObject">the list object</param>
    internal void WriteMapToTable(XmlMap map, ListObject listObject)
    {
        // The table needs rowCount data rows below the header at sr. Paths are then collected in
        // ascending order of their m_RootElements value, which fixes the left-to-right order of
        // the columns.
        int rowCount = CountRows(null);
        ArrayList order = new ArrayList(m_RootElements.Values);
        ArrayList orderedPaths = new ArrayList();
        order.Sort();
        foreach (int col in order)
        {
            IDictionaryEnumerator en = m_RootElements.GetEnumerator();
            while (en.MoveNext())
            {
                if (col == (int)en.Value)
                    orderedPaths.Add(en.Key);
            }
        }

        // offset is where the next group of repeated values starts, relative to firstRow;
        // prevOffset keeps the start of the previous group so that root states can line up with
        // it.
        int colIndex = 0;
        int firstRow = sr + 1;
        int column = sc;
        int offset = 0;
        int prevOffset = offset;
        for (int p = 0; p < orderedPaths.Count; p++)
        {
            string xPath = (string)orderedPaths[p];
            ArrayList states = (ArrayList)table_columns[xPath];
            // A path with no states still gets one column, left without values.
            if (states.Count == 0)
            {
                CreateListColumn(map, listObject, xPath, colIndex, null);
                colIndex++;
                column++;
            }
            int maxCount = 0;
            for (int s = 0; s < states.Count; s++)
            {
                TextOutputState state = (TextOutputState)states[s];
                CreateListColumn(map, listObject, xPath, colIndex, state);
                ArrayList values = state.Children;
                // Only non-root states decide how far the offset moves after this path.
                if (maxCount < values.Count && !state.IsRoot)
                    maxCount = values.Count;
                // Repeated values run down the column from a group start: non-root values start at
                // the current offset, root values at the previous group's start. Example: a path
                // with 3 values fills data rows 0 to 2 and moves offset to 3; a later path with 2
                // non-root values fills rows 3 and 4.
                if (values.Count > 1)
                {
                    int start = state.IsRoot ? prevOffset : offset;
                    for (int x = 0; x < values.Count; x++)
                        m_CurrWorksheet.Cells[firstRow + start + x, column].PutValue(values[x]);
                }
                else if (values.Count == 1)
                {
                    // A single value is copied into every one of the rowCount data rows, so a
                    // constant element fills the whole column.
                    for (int x = 0; x < rowCount; x++)
                        m_CurrWorksheet.Cells[firstRow + x, column].PutValue(values[0]);
                }
                colIndex++;
                column++;
            }
            if (maxCount > 1)
            {
                prevOffset = offset;
                offset += maxCount;
            }
        }

        // Names are written only after all columns exist, because CreateListColumnAt may have
        // renamed a column to avoid a duplicate.
        for (int y = 0; y < listObject.ListColumns.Count; y++)
            m_CurrWorksheet.Cells[sr, y + sc].PutValue(listObject.ListColumns[y].Name);

        listObject.SetStartRow(sr);
        listObject.SetStartColumn(sc);
        // An end row of sr + rowCount spans the header plus rowCount data rows.
        listObject.SetEndRow(sr + rowCount);
        listObject.SetEndColumn(sc + listObject.ListColumns.Count - 1);
        listObject.GetAutoFilter().SetRange(GetTableRangeAddress(listObject), false);
        listObject.TableStyleType = TableStyleType.TableStyleMedium2;
        listObject.DataSourceType = TableDataSourceType.XML;
        m_CurrWorksheet.AutoFitColumns(listObject.StartRow, listObject.StartColumn, listObject.EndRow, listObject.EndColumn);
    }

    /// <summary>
    /// Counts the data rows needed by the read xml data.
    /// </summary>
    /// <param name="filter">bound columns by xml path, or null for all data</param>
    private int CountRows(Hashtable filter)
    {
        // Counts rows the way the writers stack them. Paths are taken in sorted order and, when a
        // filter is given, only if they are among its keys. For each path, count becomes the
        // largest child count among its non-root states, and only paths with more than one value
        // add to total; max keeps the largest child count seen. Example: paths with 3 and 2
        // repeated values give total 5 and max 3, so the result is 5; a lone single-valued path
        // gives total 0 and max 1.
        int total = 0;
        int max = 0;
        ArrayList keys = new ArrayList(table_columns.Keys);
        keys.Sort();
        for (int k = 0; k < keys.Count; k++)
        {
            string xPath = (string)keys[k];
            if (filter == null || filter.Contains(xPath))
            {
                ArrayList states = (ArrayList)table_columns[xPath];
                int count = 0;
                for (int s = 0; s < states.Count; s++)
                {
                    TextOutputState state = (TextOutputState)states[s];
                    if (count < state.Children.Count)
                    {
                        if (filter != null)
                        {
                            // With a filter, a state counts only if some binding for its path has
                            // a key equal to the state's content.
                            ArrayList bindings = (ArrayList)filter[xPath];
                            bool found = false;
                            foreach (ColumnBinding binding in bindings)
                            {
                                if (state.Content.Equals(binding.Key))
                                {
                                    found = true;
                                    break;
                                }
                            }
                            if (!found)
                                continue;
                        }
                        if (!state.IsRoot)
                            count = state.Children.Count;
                        if (max < state.Children.Count)
                            max = state.Children.Count;
                    }
                }
                if (count > 1)
                    total += count;
            }
        }
        return Math.Max(total, max);
    }

    /// <summary>
    /// Appends the new column after the existing ones.
    /// </summary>
    internal static ListColumn CreateListColumn(XmlMap map, ListObject listObject, string xPath, int index, TextOutputState state)
    {
        return CreateListColumnAt(map, listObject, xPath, index, state, listObject.ListColumns.Count);
    }

    /// <summary>
    /// A non-root state with content names the column after that content and maps it to the path,
    /// the separator and the content. Otherwise the column takes the last path segment as its name
    /// and maps to the path itself. A clashing name gets suffix + 1 appended, so the first clash
    /// appends the formatted number 2, the next 3.
    /// </summary>
    internal static ListColumn CreateListColumnAt(XmlMap map, ListObject listObject, string xPath, int index, TextOutputState state, int position)
    {
        ListColumn column;
        string name, baseName;
        int suffix;
        string mapPath;
        if (state != null && state.Content.Length > 0 && !state.IsRoot)
        {
            baseName = state.Content;
            name = baseName;
            mapPath = xPath + StringTable.GetString(-301243930) + state.Content;
        }
        else
        {
            baseName = xPath.Substring(xPath.LastIndexOf('/') + 1);
            name = baseName;
            mapPath = xPath;
        }

        suffix = 0;
        string original = name;
        while (listObject.ListColumns[name] != null)
        {
            suffix++;
            name = original + NumberFormatter.FormatInt(suffix + 1);
        }

        column = new ListColumn(listObject.ListColumns, name, index);
        column.SetUniqueName(baseName);
        column.SetMapEntry(new NameEntry2());
        column.GetMapEntry().SetNumber(map.GetId());
        // The column is typed Int only when the state's caption equals a fixed table string; every
        // other column, including one built without a state, is typed as text.
        if (state != null && state.Caption != null && state.Caption == StringTable.GetString(-301243939))
            column.GetMapEntry().SetKind(ValueType.Int);
        else
            column.GetMapEntry().SetKind(ValueType.TString);
        column.GetMapEntry().SetText(mapPath);
        listObject.ListColumns.Insert(position, column);
        return column;
    }

    /// <summary>
    /// A table whose end row equals its start row gets one extra row in the returned address,
    /// without the table itself changing; rows 5 to 5 become 5 to 6.
    /// </summary>
    internal static string GetTableRangeAddress(ListObject listObject)
    {
        CellArea area = new CellArea();
        area.StartRow = listObject.StartRow;
        area.StartColumn = listObject.StartColumn;
        area.EndRow = listObject.EndRow;
        if (listObject.EndRow - listObject.StartRow == 0)
            area.EndRow++;
        area.EndColumn = listObject.EndColumn;
        return area.ToAddress();
    }

    /// <summary>
    /// Tables are refilled before single cells, and both passes walk every worksheet, not only the
    /// current one.
    /// </summary>
    private void RefreshMap(XmlMap map, WorksheetCollection sheets)
    {
        RefreshTables(map, sheets);
        RefreshSingleCells(map, sheets);
    }

    /// <summary>
    /// Fills the single cells mapped to the xml map.
    /// </summary>
    private void RefreshSingleCells(XmlMap map, WorksheetCollection sheets)
    {
        // Each range reference carrying an XML entry of this map is cleared and given the map's
        // connection id through Ordinal2. It is then filled from the first value of every state
        // whose content equals the entry's key. A cell whose key finds no value stays empty; when
        // several states match, the last one wins.
        NameEntry2 entry;
        Cell cell;
        foreach (Worksheet sheet in sheets)
        {
            foreach (RangeReference reference in sheet.GetRangeReferences())
            {
                if (reference.Criteria() != null && reference.Criteria().GetXmlEntry() != null)
                {
                    entry = reference.Criteria().GetXmlEntry();
                    if (entry.GetNumber() == map.GetId())
                    {
                        // The entry text is split at the last separator: the part before it is the
                        // path, and the text from two characters past its start is the key. With
                        // no separator, the whole text is the path and the key is Undected.
                        int pos = entry.GetText().LastIndexOf(StringTable.GetString(-301243930));
                        string xPath, key;
                        if (pos >= 0)
                        {
                            xPath = entry.GetText().Substring(0, pos);
                            key = entry.GetText().Substring(pos + 2);
                        }
                        else
                        {
                            xPath = entry.GetText();
                            key = Undected;
                        }
                        cell = sheet.Cells[reference.AreaText()];
                        cell.PutValue((string)null);
                        reference.Ordinal2(map.DataBinding.GetConnectionId());
                        ArrayList states = (ArrayList)table_columns[xPath];
                        if (states != null && states.Count > 0)
                        {
                            foreach (TextOutputState state in states)
                            {
                                if (state.Content == key && state.Children.Count > 0)
                                {
                                    object value = GetFormattedValue((string)state.Children[0], entry.GetKind());
                                    cell.PutValue(value);
                                    SetStyle(cell, value, entry.GetKind());
                                    if (map.IsAutoFit())
                                    {
                                        AutoFitterOptions options = new AutoFitterOptions();
                                        options.SingleCell = true;
                                        options.IgnoreHidden = true;
                                        sheet.AutoFitColumns(cell.Row, cell.Column, cell.Row, cell.Column, options);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Refills the list objects bound to the xml map.
    /// </summary>
    private void RefreshTables(XmlMap map, WorksheetCollection sheets)
    {
        // A table is refilled only when at least one column has a map entry and every such entry
        // belongs to this map; columns with no entry are ignored in that test.
        foreach (Worksheet sheet in sheets)
        {
            if (!sheet.HasListObjects())
                continue;
            foreach (ListObject listObject in sheet.ListObjects)
            {
                bool bound = false;
                foreach (ListColumn lc in listObject.ListColumns)
                {
                    if (lc.GetMapEntry() != null)
                    {
                        if (lc.GetMapEntry().GetNumber() != map.GetId())
                        {
                            bound = false;
                            break;
                        }
                        bound = true;
                    }
                }
                if (!bound)
                    continue;

                // bindings groups the mapped columns by path; each ColumnBinding records the
                // column, its key and its index in the table, and StartColumn plus that index
                // later gives the sheet column.
                Hashtable bindings = new Hashtable();
                for (int k = 0; k < listObject.ListColumns.Count; k++)
                {
                    ListColumn column = listObject.ListColumns[k];
                    if (column.GetMapEntry() != null)
                    {
                        string text = column.GetMapEntry().GetText();
                        int pos = text.LastIndexOf(StringTable.GetString(-301243930));
                        string xPath, key;
                        if (pos >= 0)
                        {
                            xPath = text.Substring(0, pos);
                            key = text.Substring(pos + 2);
                        }
                        else
                        {
                            xPath = text;
                            key = Undected;
                        }
                        if (bindings[xPath] == null)
                            bindings[xPath] = new ArrayList();
                        ((ArrayList)bindings[xPath]).Add(new ColumnBinding(column, key, k));
                    }
                }

                // Old data between the header and the totals row is cleared before the new size is
                // applied.
                int rowCount = CountRows(bindings);
                sheet.Cells.ClearContents(listObject.StartRow + (listObject.ShowHeaderRow ? 1 : 0), listObject.StartColumn,
                    listObject.EndRow - (listObject.ShowTotals ? 1 : 0), listObject.EndColumn);
                int insertRow = -1;
                // Example: StartRow 2 with a header, no totals and rowCount 4 gives newEndRow 6,
                // with data in rows 3 to 6; rowCount 0 still leaves one empty data row.
                int newEndRow = listObject.StartRow + (listObject.ShowHeaderRow ? 1 : 0) + (rowCount > 0 ? rowCount - 1 : 0)
                    + (listObject.ShowTotals ? 1 : 0);
                // When the table grows, the rows it will newly cover below EndRow are searched,
                // within its columns, for the first one holding a value.
                if (newEndRow > listObject.EndRow)
                {
                    //find the first row below the table that holds data
                    EmptyRowSource rowSource = sheet.Cells.Rows.Store.GetRowRange(listObject.EndRow + 1, newEndRow, false);
                    CellRecord4 record = new CellRecord4();
                    while (rowSource.MoveNext())
                    {
                        TreeNode row = rowSource.GetFormat();
                        IPositionCursor cursor = row.LocateSegment(listObject.StartColumn, listObject.EndColumn, false);
                        if (cursor != null)
                        {
                            int index;
                            while ((index = cursor.Position()) >= 0)
                            {
                                if (row.ReadValueAt(index, record, 7).GetValueType() != CellValueType.IsNull)
                                {
                                    insertRow = row.GetDepth();
                                    break;
                                }
                            }
                        }
                        if (insertRow != -1)
                            break;
                    }
                }
                // Rows from the found row up to newEndRow are inserted so that existing data moves
                // below the grown table; for EndRow 4, newEndRow 6 and data at row 5, two rows are
                // inserted at row 5.
                if (insertRow > -1)
                    sheet.Cells.InsertRows(insertRow, newEndRow - insertRow + 1, true);

                listObject.SetConnectionId(map.DataBinding.GetConnectionId());
                TableResizeOptions resizeOptions = new TableResizeOptions();
                resizeOptions.HasHeaders = listObject.ShowHeaderRow;
                resizeOptions.ShiftCells = true;
                // ShiftCells lets the resize move neighbouring cells, and the filter range is then
                // reset to match the new size.
                listObject.Resize(listObject.StartRow, listObject.StartColumn, newEndRow, listObject.EndColumn, resizeOptions);
                listObject.GetAutoFilter().SetRange(GetTableRangeAddress(listObject), false);

                if (rowCount > 0)
                {
                    // Values are laid out as in WriteMapToTable, with the same offset stacking,
                    // but only for paths and states that some column binds; each value is
                    // converted to its column's type and styled.
                    ArrayList order = new ArrayList(m_RootElements.Values);
                    ArrayList orderedPaths = new ArrayList();
                    order.Sort();
                    foreach (int col in order)
                    {
                        IDictionaryEnumerator en = m_RootElements.GetEnumerator();
                        while (en.MoveNext())
                        {
                            if (col == (int)en.Value)
                                orderedPaths.Add(en.Key);
                        }
                    }

                    // Data starts one row below StartRow when the header row is shown, else at
                    // StartRow.
                    int firstRow = listObject.StartRow + (listObject.ShowHeaderRow ? 1 : 0);
                    int firstColumn = listObject.StartColumn;
                    int offset = 0;
                    int prevOffset = offset;
                    for (int p = 0; p < orderedPaths.Count; p++)
                    {
                        string xPath = (string)orderedPaths[p];
                        ArrayList columnBindings = (ArrayList)bindings[xPath];
                        if (columnBindings == null)
                            continue;
                        ArrayList states = (ArrayList)table_columns[xPath];
                        int maxCount = 0;
                        for (int s = 0; s < states.Count; s++)
                        {
                            TextOutputState state = (TextOutputState)states[s];
                            ColumnBinding binding = null;
                            foreach (ColumnBinding cb in columnBindings)
                            {
                                if (state.Content.Equals(cb.Key))
                                {
                                    binding = cb;
                                    break;
                                }
                            }
                            // An unbound state is skipped before it can raise maxCount, so only
                            // bound states move the offset.
                            if (binding == null)
                                continue;

                            ArrayList values = state.Children;
                            if (maxCount < values.Count && !state.IsRoot)
                                maxCount = values.Count;
                            ListColumn column = binding.Column;
                            int columnIndex = firstColumn + binding.Index;
                            if (values.Count > 1)
                            {
                                int start = state.IsRoot ? prevOffset : offset;
                                for (int x = 0; x < values.Count; x++)
                                {
                                    Cell cell = sheet.Cells[firstRow + start + x, columnIndex];
                                    object value = GetFormattedValue((string)values[x], column.GetMapEntry().GetKind());
                                    cell.PutValue(value);
                                    SetStyle(cell, value, column.GetMapEntry().GetKind());
                                }
                            }
                            else if (values.Count == 1)
                            {
                                object value = GetFormattedValue((string)values[0], column.GetMapEntry().GetKind());
                                for (int x = 0; x < rowCount; x++)
                                {
                                    Cell cell = sheet.Cells[firstRow + x, columnIndex];
                                    cell.PutValue(value);
                                    SetStyle(cell, value, column.GetMapEntry().GetKind());
                                }
                            }
                        }
                        if (maxCount > 1)
                        {
                            prevOffset = offset;
                            offset += maxCount;
                        }
                    }
                }

                // Auto-fit covers the whole resized table, ignoring hidden rows and columns.
                if (map.IsAutoFit())
                {
                    AutoFitterOptions fitOptions = new AutoFitterOptions();
                    fitOptions.IgnoreHidden = true;
                    sheet.AutoFitColumns(listObject.StartRow, listObject.StartColumn, listObject.EndRow, listObject.EndColumn, fitOptions);
                }
            }
        }
    }

    #region helper functions
    /// <summary>
    /// A null value stays null. Any conversion failure, including an out-of-range integer rejected
    /// by ToPureInt, falls back to the original string, so bad data is written as text and the
    /// import continues.
    /// </summary>
    private static object GetFormattedValue(string value, ValueType vType)
    {
        if (value == null)
            return null;

        object o = null;
        //try convert value to type
        try
        {
            switch (vType)
            {
                case ValueType.Int:
                case ValueType.Integer:
                case ValueType.Short:
                case ValueType.Long:
                case ValueType.LongLong:
                case ValueType.Byte:
                case ValueType.UnsignedInt:
                    o = ToPureInt(value);
                    break;
                case ValueType.Float:
                case ValueType.Double:
                case ValueType.Decimal:
                    o = EnumStringConverter.ParseDouble(value);
                    break;
                case ValueType.DateTime:
                case ValueType.Time:
                    o = DateTimeHelper.ParseDateTimeText(value);
                    break;
                case ValueType.Bool:
                    o = EnumStringConverter.IsTrueFlag(value);
                    break;
                case ValueType.TString:
                    // After a table-string replacement, carriage returns become line feeds, which
                    // SetStyle then uses to switch on wrapping.
                    o = value.Replace(StringTable.GetString(-301352363), StringTable.GetString(-301373166)).Replace("\r", "\n");
                    break;
                default:
                    o = value;
                    break;
            }
        }
        catch
        {
            o = value;
        }
        return o;
    }

    /// <summary>
    /// Each change is applied with a StyleFlag naming only that setting, so the rest of the cell's
    /// style is kept.
    /// </summary>
    static void SetStyle(Cell cell, object o, ValueType vType)
    {
        Style s = cell.GetStyle();
        // Text containing a line break turns on wrapping, but only when wrapping is not already
        // on.
        if (vType == ValueType.TString && o != null)
        {
            string v = (string)o;
            if (!s.IsTextWrapped && v.IndexOf('\n') > -1)
            {
                s.IsTextWrapped = true;

                StyleFlag sf = new StyleFlag();
                sf.WrapText = true;
                cell.SetStyle(s, sf);
            }
        }

        // A number format is added only when the cell still has format 0 (General) and no custom
        // pattern, so an existing format survives a refresh.
        if (s.Number == 0 && string.IsNullOrEmpty(s.GetCustomPattern()))
        {
            bool set;
            switch (vType)
            {
                // Built-in format 22 shows date and time, and 21 shows the time.
                case ValueType.DateTime: s.Number = 22; set = true; break;
                case ValueType.Time: s.Number = 21; set = true; break;
                default: set = false; break;
            }
            if (set)
            {
                StyleFlag sf = new StyleFlag();
                sf.NumberFormat = true;
                cell.SetStyle(s, sf);
            }
        }
    }

    /// <summary>
    /// Candidates are tried in list order, and the first one tied to (r, c) wins. A tie is either a
    /// table on the sheet whose columns all carry the map's id and whose area contains the cell, or
    /// a range reference whose area text is exactly that cell's name. Returns null when no
    /// candidate matches; a table with no columns counts as carrying every id.
    /// </summary>
    static XmlMap GetBestMap(ArrayList mainMaps, Worksheet st, int r, int c)
    {
        XmlMap map = null;
        foreach (XmlMap ss in mainMaps)
        {
            if (st.HasListObjects())
            {
                foreach (ListObject lo in st.ListObjects)
                {
                    bool match = true;
                    foreach (ListColumn lc in lo.ListColumns)
                    {
                        if (lc.GetMapEntry() == null || lc.GetMapEntry().GetNumber() != ss.GetId())
                        {
                            match = false;
                            break;
                        }
                    }
                    if (match)
                    {
                        if (lo.GetCellArea().Contains(r, c))
                        {
                            map = ss;
                            break;
                        }
                    }
                }
                if (map != null)
                    break;
            }
            foreach (RangeReference reference in st.GetRangeReferences())
            {
                if (reference.Criteria() != null && reference.Criteria().GetXmlEntry() != null
                    && reference.Criteria().GetXmlEntry().GetNumber() == ss.GetId()
                    && reference.AreaText().Equals(CellsHelper.CellIndexToName(r, c)))
                {
                    map = ss;
                    break;
                }
            }
            if (map != null)
                break;
        }
        return map;
    }

    /// <summary>
    /// Text under 10 characters is parsed directly. Longer text has its sign and leading zeros
    /// skipped; if 10 or more digits remain, they are compared as text with the limit's string.
    /// Example: 0000012345 drops to 5 digits and parses as 12345, while 2147483648 compares above
    /// 2147483647 and throws a CellsException, which GetFormattedValue catches.
    /// </summary>
    static int ToPureInt(string s)
    {
        if (s.Length < 10)
            return int.Parse(s, CultureInfo.InvariantCulture);
        int base10;
        int i;
        if (s[0] == '-')
        {
            // A minus sign followed by nine digits always fits in an int, so it is parsed
            // directly.
            if (s.Length == 10)
                return int.Parse(s, CultureInfo.InvariantCulture);
            base10 = int.MinValue;
            i = 1;
        }
        else
        {
            base10 = int.MaxValue;
            i = 0;
        }
        if (s[i] == '0')
        {
            ++i;
            for (; i < s.Length; i++)
            {
                if (s[i] != '0')
                    break;
            }
        }
        if (s.Length - i < 10 || s.Substring(i).CompareTo(base10.ToString()) <= 0)
            return int.Parse(s, CultureInfo.InvariantCulture);
        throw new CellsException(ExceptionType.InvalidData, "Invalid int data");
    }


    #endregion helper functions
}
