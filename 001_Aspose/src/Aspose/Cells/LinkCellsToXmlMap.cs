/*
 * Maps one element or attribute of a named XML map onto worksheet cells from a given row and
 * column. The result is either standalone single XML cells or a table (ListObject) with a header
 * row and one data row. Link resolves the path in the map's node table, rejects parts that are
 * already linked, counts the columns needed and builds the target area. It then tries to reuse a
 * table that overlaps the area or touches it on the left or right, and otherwise creates new
 * single cells or a new table. The column field is a shared cursor that each helper placing a
 * header or single cell advances by one, so the recursive walks visit leaf elements, attributes
 * and child nodes in the same order CalcColumnCount counts them; Link never resets the cursor or
 * the column count.
 */
namespace Aspose.Cells
{
    using System;
    using System.Collections;
    using Aspose.Cells.Tables;
    using Aspose.Cells.OpenXML;
    using Aspose.Cells.Internal.Porting;

    internal class LinkCellsToXmlMap
    {
        /// <summary>
        /// Target cell collection; headers of new list columns are written through its indexer.
        /// </summary>
        [CXXRawPointerMemberAttribute]
        private Cells cells;
        [CXXRawPointerMemberAttribute]
        private string mapName;
        /// <summary>
        /// Number of sheet columns the mapped part needs: set to 1 for a lone attribute, or
        /// accumulated from 0 by CalcColumnCount for an element.
        /// </summary>
        private int columnCount = 0;
        private int startRow;
        private int startColumn;
        /// <summary>
        /// Write cursor: row stays at startRow, while column moves right by one for each header or
        /// single cell placed, starting at startColumn.
        /// </summary>
        private int row;
        private int column;
        /// <summary>
        /// Slash-separated map path of the element or attribute to link; its last segment is the
        /// element or attribute name.
        /// </summary>
        [CXXRawPointerMemberAttribute]
        private string path;
        [CXXRawPointerMemberAttribute]
        private Worksheet sheet;
        [CXXRawPointerMemberAttribute]
        private WorksheetCollection Sheets;

        /// <summary>
        /// Takes the sheet and its workbook's sheet collection from cells and starts the cursor at
        /// (startRow, startColumn).
        /// </summary>
        internal LinkCellsToXmlMap(Cells cells, string mapName, int startRow, int startColumn, string path)
        {
            this.cells = cells;
            this.sheet = cells.sheet;
            this.Sheets = cells.Sheets;
            this.mapName = mapName;
            this.startRow = startRow;
            this.startColumn = startColumn;
            this.row = startRow;
            this.column = startColumn;
            this.path = path;
        }

        /// <summary>
        /// Performs the mapping. It returns without changes when the map, the parent node or the
        /// attribute cannot be found, and throws ArgumentException when the target is already
        /// linked or the area collides with other mappings.
        /// </summary>
        internal void Link()
        {
            XmlMapCollection linkMaps = this.Sheets.XmlMaps;
            XmlMap linkMap = linkMaps[this.mapName];
            if (linkMap == null)
            {
                return;
            }
            // Nodes are keyed by full path, so a miss means the path may instead name an attribute
            // of its parent element.
            Hashtable mapNodes = linkMap.GetNodes();
            // Snapshot of the single cells and tables already mapped on the sheet, taken before
            // anything is added and used for all overlap checks below.
            ArrayList tableCellAreas = this.GatherTableCellAreas();
            MapNode targetNode = (MapNode)mapNodes[this.path];
            if (targetNode == null)
            {
                // For "/root/item/id" this gives parentPath "/root/item" and attributeName "id"; a
                // path without '/' gives -1 here and Substring throws ArgumentOutOfRangeException.
                int lastSlashPos = path.LastIndexOf('/');
                string parentPath = path.Substring(0, lastSlashPos);
                MapNode motherNode = (MapNode)mapNodes[parentPath];
                if (motherNode == null)
                {
                    return;
                }
                string attributeName = path.Substring(lastSlashPos + 1);
                MapAttribute attribute = motherNode.GetAttribute(attributeName);
                if (attribute == null)
                {
                    return;
                }

                if (attribute.IsLinked)
                {
                    throw new System.ArgumentException("The element[" + this.path + "] already been mapped.");
                }

                // A lone attribute always occupies exactly one column.
                this.columnCount = 1;
                // A non-repeating parent maps the attribute to one cell; a repeating parent needs
                // a table.
                if (motherNode.IsMuti == false)
                {
                    // One-cell area at the start position, for example (3,2) to (3,2).
                    CellArea cellArea;
                    cellArea.StartRow = this.startRow;
                    cellArea.StartColumn = this.startColumn;
                    cellArea.EndRow = this.startRow;
                    cellArea.EndColumn = this.startColumn;

                    ListObject existTable = CheckTableCellAreas(tableCellAreas, cellArea, linkMap.Id);

                    bool IsMergeSuccessed;
                    IsMergeSuccessed = this.MergeIntoExistTable(existTable, attribute, parentPath, linkMap, cellArea, tableCellAreas);
                    if (IsMergeSuccessed)
                    {
                        return;
                    }

                    // No table could take the attribute, so it becomes a standalone single XML
                    // cell at the cursor.
                    this.AddSingleXmlCell(linkMap, parentPath, attribute);
                    this.column++;
                }
                else
                {
                    CellArea cellArea;
                    cellArea.StartRow = this.startRow;
                    cellArea.StartColumn = this.startColumn;
                    // Two rows: the header at startRow and one data row below it.
                    cellArea.EndRow = this.startRow + 1;
                    cellArea.EndColumn = this.startColumn;

                    ListObject existTable = CheckTableCellAreas(tableCellAreas, cellArea, linkMap.Id);

                    bool IsMergeSuccessed;
                    IsMergeSuccessed = this.MergeIntoExistTable(existTable, attribute, parentPath, linkMap, cellArea, tableCellAreas);
                    if (IsMergeSuccessed)
                    {
                        return;
                    }

                    int tableIndex;
                    // Creates a table and sizes it to the header row plus one data row before its
                    // column is added.
                    tableIndex = this.sheet.InitListObjects().Add();
                    existTable = sheet.m_ListObjects[tableIndex];
                    existTable.SetInternalStartRow(this.startRow);
                    existTable.SetInternalEndRow(this.startRow + 1);

                    ListColumn listColumn = ImpXmlForXmlMap.AddListColumn(linkMap, existTable, parentPath, 0, attribute);
                    // The list column name becomes the header cell text.
                    this.cells[this.row, this.column].PutValue(listColumn.Name);
                    this.column++;

                    existTable.SetInternalStartColumn(this.startColumn);
                    // End column follows from the column count, e.g. startColumn 2 with one list
                    // column gives 2.
                    existTable.SetInternalEndColumn(this.startColumn + existTable.ListColumns.Count - 1);
                    this.setTableXmlProperty(existTable, linkMap);
                    // Fits only the new table's columns to their contents.
                    this.sheet.AutoFitColumns(existTable.StartRow, existTable.StartColumn, existTable.EndRow, existTable.EndColumn);
                }

                return;
            }

            // Parent path of the element; the recursive walkers append each node name back onto
            // it.
            string parentPath2 = this.path.Substring(0, this.path.LastIndexOf('/'));
            // Throws if the element, any of its attributes or any descendant is already linked;
            // nothing on the sheet has been changed at this point.
            CheckElementIsLinked(targetNode, parentPath2);
            // A table is needed when the element or any descendant repeats, even if the element
            // itself does not.
            bool IsMuti = CheckRepeat(targetNode);
            // Example: an element with attributes a and b and one leaf child c yields columnCount
            // 3.
            this.CalcColumnCount(targetNode, parentPath2);

            if (IsMuti == false)
            {
                CellArea cellArea;
                cellArea.StartRow = this.startRow;
                cellArea.StartColumn = this.startColumn;
                cellArea.EndRow = this.startRow;
                // Spans columnCount columns on one row, e.g. start column 2 with 3 columns gives
                // columns 2 to 4.
                cellArea.EndColumn = this.startColumn + this.columnCount - 1;

                ListObject existTable = CheckTableCellAreas(tableCellAreas, cellArea, linkMap.Id);

                bool IsMergeSuccessed;
                IsMergeSuccessed = this.MergeIntoExistTable(existTable, targetNode, parentPath2, linkMap, cellArea, tableCellAreas);
                if (IsMergeSuccessed)
                {
                    return;
                }

                // Writes one single cell per leaf and per attribute, in the order they were
                // counted.
                this.AddSingleXmlCells(targetNode, parentPath2, linkMap);
            }
            else
            {
                CellArea cellArea;
                cellArea.StartRow = this.startRow;
                cellArea.StartColumn = this.startColumn;
                cellArea.EndRow = this.startRow + 1;
                cellArea.EndColumn = this.startColumn + this.columnCount - 1;

                ListObject existTable = CheckTableCellAreas(tableCellAreas, cellArea, linkMap.Id);

                bool IsMergeSuccessed;
                IsMergeSuccessed = this.MergeIntoExistTable(existTable, targetNode, parentPath2, linkMap, cellArea, tableCellAreas);
                if (IsMergeSuccessed)
                {
                    return;
                }

                int tableIndex;
                tableIndex = this.sheet.InitListObjects().Add();
                existTable = sheet.m_ListObjects[tableIndex];

                existTable.SetInternalStartRow(this.startRow);
                existTable.SetInternalEndRow(this.startRow + 1);
                // The id counter starts at 0; when the table has no list columns yet, each leaf
                // and attribute is appended.
                this.UpdateTableColumns(targetNode, parentPath2, linkMap, existTable, 0);
                existTable.SetInternalStartColumn(startColumn);
                existTable.SetInternalEndColumn(this.startColumn + existTable.ListColumns.Count - 1);
                this.setTableXmlProperty(existTable, linkMap);

                this.sheet.AutoFitColumns(existTable.StartRow, existTable.StartColumn, existTable.EndRow, existTable.EndColumn);
            }
        }

        /// <summary>
        /// Tries to place the element's columns into an existing table instead of creating one:
        /// first the table already overlapping the area, then a table ending just left of it, then
        /// one starting just right of it on the same start row. Returns true when a table took the
        /// columns and false when a new mapping must be made.
        /// </summary>
        private bool MergeIntoExistTable(ListObject existTable, MapNode mapNode, string parentPath, XmlMap linkMap, CellArea cellArea, ArrayList tableCellAreas)
        {
            ListObject table = existTable;
            if (table != null)
            {
                bool canMerge;
                canMerge = this.CanMerge(table, cellArea, tableCellAreas, linkMap);
                // An overlapping table that cannot grow over the extra columns is an error here,
                // while the neighbour cases below just fall through.
                if (canMerge == false)
                {
                    throw new System.ArgumentException("This operation would overlap an existing mapping.");
                }

                // A table not yet bound to any map gets its existing columns' unique names reset
                // to their ids before XML columns are added.
                if (table.MapId == -1)
                {
                    this.UpdateTableUniqueName(table);
                }
                // Columns inside the table are reused and the rest appended, with ids counted on
                // from the table's current maximum.
                this.UpdateTableColumns(mapNode, parentPath, linkMap, table, table.ListColumns.MaxId);
                // Kept so that only columns added beyond the old right edge are auto-fitted.
                int oldEndColumn = table.EndColumn;
                table.SetInternalEndColumn(table.StartColumn + table.ListColumns.Count - 1);
                this.setTableXmlProperty(table, linkMap);

                if (oldEndColumn < cellArea.EndColumn)
                {
                    this.sheet.AutoFitColumns(table.StartRow, oldEndColumn + 1, table.EndRow, cellArea.EndColumn);
                }

                return true;
            }

            // Column 0 has no left neighbour.
            if (cellArea.StartColumn > 0)
            {
                // A table whose last column sits directly left of the area on the same start row
                // gets the new columns appended after it.
                table = this.GetLeftTable(tableCellAreas, cellArea.StartRow, cellArea.StartColumn - 1);
                if (table != null)
                {
                    if (this.CanMerge(table, cellArea, tableCellAreas, linkMap))
                    {
                        if (table.MapId == -1)
                        {
                            this.UpdateTableUniqueName(table);
                        }
                        this.UpdateTableColumns(mapNode, parentPath, linkMap, table, table.ListColumns.MaxId);
                        table.SetInternalEndColumn(table.StartColumn + table.ListColumns.Count - 1);
                        this.setTableXmlProperty(table, linkMap);
                        this.sheet.AutoFitColumns(table.StartRow, cellArea.StartColumn, table.EndRow, cellArea.EndColumn);
                        return true;
                    }
                }
            }

            int column_limit;
            column_limit = GetColumnLimit(this.sheet.InnerWorkbook);
            // An area ending at the last column has no right neighbour.
            if (cellArea.EndColumn < column_limit)
            {
                // A table starting directly right of the area gets the new columns inserted in
                // front of it.
                table = this.GetRightTable(tableCellAreas, cellArea.StartRow, cellArea.EndColumn + 1);
                if (table != null)
                {
                    if (this.CanMerge(table, cellArea, tableCellAreas, linkMap))
                    {
                        if (table.MapId == -1)
                        {
                            this.UpdateTableUniqueName(table);
                        }
                        this.UpdateTableColumns(mapNode, parentPath, linkMap, table, table.ListColumns.MaxId);
                        // The table's left edge moves to the area start, since the inserted
                        // columns now come before its old first column.
                        table.SetInternalStartColumn(this.startColumn);
                        table.SetInternalEndColumn(table.StartColumn + table.ListColumns.Count - 1);
                        this.setTableXmlProperty(table, linkMap);
                        this.sheet.AutoFitColumns(table.StartRow, cellArea.StartColumn, table.EndRow, cellArea.EndColumn);
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Same search order as the element overload, but for a single attribute column; here an
        /// overlapping table that cannot be merged does not throw, and the neighbour tables are
        /// still tried.
        /// </summary>
        private bool MergeIntoExistTable(ListObject existTable, MapAttribute mapAttribute, string parentPath, XmlMap linkMap, CellArea cellArea, ArrayList tableCellAreas)
        {
            ListObject table = existTable;
            if (table != null)
            {
                bool canMerge;
                canMerge = this.CanMerge(table, cellArea, tableCellAreas, linkMap);
                if (canMerge)
                {
                    if (table.MapId == -1)
                    {
                        this.UpdateTableUniqueName(table);
                    }
                    // Reuses the list column under the area, e.g. area column 5 in a table
                    // starting at 3 gives list column 2, and binds it to the attribute path.
                    ListColumn listColumn = table.ListColumns[cellArea.StartColumn - table.StartColumn];
                    UpdateListColumn(linkMap, listColumn, parentPath, mapAttribute);
                    // The cursor moves past the reused column even though no header text is
                    // written.
                    this.column++;
                    this.setTableXmlProperty(table, linkMap);
                    return true;
                }
            }

            if (cellArea.StartColumn > 0)
            {
                table = this.GetLeftTable(tableCellAreas, cellArea.StartRow, cellArea.StartColumn - 1);
                if (table != null)
                {
                    if (this.CanMerge(table, cellArea, tableCellAreas, linkMap))
                    {
                        if (table.MapId == -1)
                        {
                            this.UpdateTableUniqueName(table);
                        }
                        ListColumn listColumn = ImpXmlForXmlMap.AddListColumn(linkMap, table, parentPath, table.ListColumns.MaxId, mapAttribute);
                        this.cells[this.row, this.column].PutValue(listColumn.Name);
                        this.column++;
                        table.SetInternalEndColumn(table.StartColumn + table.ListColumns.Count - 1);
                        this.setTableXmlProperty(table, linkMap);
                        this.sheet.AutoFitColumns(table.StartRow, cellArea.StartColumn, table.EndRow, cellArea.EndColumn);
                        return true;
                    }
                }
            }

            int column_limit;
            column_limit = GetColumnLimit(this.sheet.InnerWorkbook);
            if (cellArea.EndColumn < column_limit)
            {
                table = this.GetRightTable(tableCellAreas, cellArea.StartRow, cellArea.EndColumn + 1);
                if (table != null)
                {
                    if (this.CanMerge(table, cellArea, tableCellAreas, linkMap))
                    {
                        if (table.MapId == -1)
                        {
                            this.UpdateTableUniqueName(table);
                        }
                        // Inserted at index 0 because the attribute column lies directly left of
                        // the table.
                        ListColumn listColumn = ImpXmlForXmlMap.InsertListColumn(linkMap, table, parentPath, table.ListColumns.MaxId, mapAttribute, 0);
                        this.cells[this.row, this.column].PutValue(listColumn.Name);
                        this.column++;
                        table.SetInternalStartColumn(this.startColumn);
                        table.SetInternalEndColumn(table.StartColumn + table.ListColumns.Count - 1);
                        this.setTableXmlProperty(table, linkMap);
                        this.sheet.AutoFitColumns(table.StartRow, cellArea.StartColumn, table.EndRow, cellArea.EndColumn);
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Checks whether a table can grow sideways to cover the area: the part of the area outside
        /// the table's columns, taken over the table's rows, must not hit another mapped cell or
        /// table. Areas within the table's columns pass without a check.
        /// </summary>
        private bool CanMerge(ListObject table, CellArea cellArea, ArrayList tableCellAreas, XmlMap linkMap)
        {
            bool canMerge = true;
            if (cellArea.EndColumn > table.EndColumn || cellArea.StartColumn < table.StartColumn)
            {
                // Example: a table over columns 2..4 with area 3..6 gives lackArea columns 5..6,
                // and with area 0..3 gives columns 0..1.
                CellArea lackArea;
                lackArea.StartRow = table.StartRow;
                if (cellArea.EndColumn > table.EndColumn)
                {
                    lackArea.StartColumn = table.EndColumn + 1;
                }
                else
                {
                    lackArea.StartColumn = cellArea.StartColumn;
                }
                lackArea.EndRow = table.EndRow;
                if (cellArea.StartColumn < table.StartColumn)
                {
                    lackArea.EndColumn = table.StartColumn - 1;
                }
                else
                {
                    lackArea.EndColumn = cellArea.EndColumn;
                }

                try
                {
                    CheckTableCellAreas(tableCellAreas, lackArea, linkMap.Id);
                }
                catch
                {
                    canMerge = false;
                }
            }
            return canMerge;
        }

        /// <summary>
        /// Gives every list column of the table a unique name equal to its numeric id as a string.
        /// </summary>
        private void UpdateTableUniqueName(ListObject table)
        {
            foreach (ListColumn listColumn in table.ListColumns)
            {
                listColumn.UniqueName = OpenXMLUtil.CvtToString(listColumn.Id);
            }
        }

        /// <summary>
        /// Marks the table as XML-sourced: sets the auto-filter range to the table's reference,
        /// applies TableStyleMedium2 and copies the map's data-binding connection id when the map
        /// has one.
        /// </summary>
        private void setTableXmlProperty(ListObject table, XmlMap linkMap)
        {
            table.InnerAutoFilter.SetInnerRange(ImpXmlForXmlMap.GetTableRef(table), false);
            table.TableStyleType = TableStyleType.TableStyleMedium2;
            table.m_DataSourceType = TableDataSourceType.XML;
            if (linkMap.DataBinding != null)
            {
                table.ConnectionId = linkMap.DataBinding.ConnectionId;
            }
        }

        /// <summary>
        /// Walks the node depth-first, giving each leaf element and each attribute one table column
        /// at the cursor and writing its header in the table's first row. Columns left of the table
        /// are inserted, columns inside it are reused and columns past its end are appended.
        /// Returns the id counter after the new columns, e.g. 4 in with two new columns gives 6
        /// out.
        /// </summary>
        private int UpdateTableColumns(MapNode mapNode, string path, XmlMap linkMap, ListObject table, int tableColumnsMaxId)
        {
            int maxId = tableColumnsMaxId;
            // Builds the node's full path, e.g. "/root" plus "item" gives "/root/item".
            path = path + "/" + mapNode.Name;

            // Only a leaf element without attributes maps itself to a column; an element with
            // attributes maps just its attributes and children.
            if (mapNode.Attributes.Count == 0 && mapNode.Nodes.Count == 0)
            {
                if (this.column <= table.EndColumn && table.ListColumns != null && table.ListColumns.Count > 0)
                {
                    if (this.column < table.StartColumn)
                    {
                        // The insert position counts from the cursor's start, so the first column
                        // before a right-hand table goes to index 0.
                        ListColumn listColumn = ImpXmlForXmlMap.InsertListColumn(linkMap, table, path, maxId, null, this.column - this.startColumn);
                        maxId++;
                        this.cells[table.StartRow, this.column].PutValue(listColumn.Name);
                    }
                    else
                    {
                        // Inside the table the cursor maps directly to a list column index.
                        ListColumn listColumn = table.ListColumns[this.column - table.StartColumn];
                        UpdateListColumn(linkMap, listColumn, path, null);
                    }
                }
                else
                {
                    ListColumn listColumn = ImpXmlForXmlMap.AddListColumn(linkMap, table, path, maxId, null);
                    maxId++;
                    this.cells[table.StartRow, this.column].PutValue(listColumn.Name);
                }
                this.column++;
            }

            foreach (MapAttribute attribute in mapNode.Attributes)
            {
                if (this.column <= table.EndColumn && table.ListColumns != null && table.ListColumns.Count > 0)
                {
                    if (this.column < table.StartColumn)
                    {
                        ListColumn listColumn = ImpXmlForXmlMap.InsertListColumn(linkMap, table, path, maxId, attribute, this.column - this.startColumn);
                        maxId++;
                        this.cells[table.StartRow, this.column].PutValue(listColumn.Name);
                    }
                    else
                    {
                        ListColumn listColumn = table.ListColumns[this.column - table.StartColumn];
                        UpdateListColumn(linkMap, listColumn, path, attribute);
                    }
                }
                else
                {
                    ListColumn listColumn = ImpXmlForXmlMap.AddListColumn(linkMap, table, path, maxId, attribute);
                    maxId++;
                    this.cells[table.StartRow, this.column].PutValue(listColumn.Name);
                }
                this.column++;
            }
            // Children come after the node's own columns, with the id counter threaded through
            // each call.
            foreach (MapNode childNode in mapNode.Nodes)
            {
                maxId = this.UpdateTableColumns(childNode, path, linkMap, table, maxId);
            }

            return maxId;
        }

        private static ListColumn UpdateListColumn(XmlMap map, ListColumn listCol, string path, MapAttribute attribute)
        {
            string uniqueName;
            string newPath;

            if (attribute != null && attribute.name.Length > 0 && attribute.isXmlText == false)
            {
                uniqueName = attribute.name;
                newPath = path + "/@" + attribute.name;
            }
            else
            {
                uniqueName = path.Substring(path.LastIndexOf('/') + 1);
                newPath = path;
            }

            listCol.UniqueName = uniqueName;
            listCol.Property = new XmlColumnProperty();
            listCol.Property.MapId = map.Id;
            if (attribute != null && attribute.Type != null && attribute.Type == "xsd:integer")
            {
                listCol.Property.DataType = XmlDataType.XsInteger;
            }
            else
            {
                listCol.Property.DataType = XmlDataType.XsString;
            }
            listCol.Property.Path = newPath;

            return listCol;
        }

        /// <summary>
        /// Returns the first table, skipping single-cell areas, whose area starts on the given row
        /// and ends at the given column, or null.
        /// </summary>
        private ListObject GetLeftTable(ArrayList tableCellAreas, int row, int column)
        {

            foreach (TableCellArea tableCellArea in tableCellAreas)
            {
                if (tableCellArea.IsTableSingleCells == false)
                {
                    if (tableCellArea.CellArea.StartRow == row && tableCellArea.CellArea.EndColumn == column)
                        return tableCellArea.Table;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the first table, skipping single-cell areas, whose area starts on the given row
        /// and at the given column, or null.
        /// </summary>
        private ListObject GetRightTable(ArrayList tableCellAreas, int row, int column)
        {
            foreach (TableCellArea tableCellArea in tableCellAreas)
            {
                if (tableCellArea.IsTableSingleCells == false)
                {
                    if (tableCellArea.CellArea.StartRow == row && tableCellArea.CellArea.StartColumn == column)
                        return tableCellArea.Table;
                }
            }
            return null;
        }

        /// <summary>
        /// Last zero-based column index of the sheet: 16383 (16384 columns) when Is2007Process is
        /// set, otherwise 255 (256 columns).
        /// </summary>
        private static int GetColumnLimit(Workbook book)
        {
            if (book.Is2007Process)
            {
                return 16383;
            }
            else
            {
                return 255;
            }
        }

        /// <summary>
        /// Counterpart of UpdateTableColumns for non-repeating elements: one single XML cell per
        /// leaf element and per attribute, placed left to right from the cursor in the order
        /// CalcColumnCount counts them.
        /// </summary>
        private void AddSingleXmlCells(MapNode mapNode, string path, XmlMap linkMap)
        {
            path = path + "/" + mapNode.Name;

            if (mapNode.Attributes.Count == 0 && mapNode.Nodes.Count == 0)
            {
                this.AddSingleXmlCell(linkMap, path, null);
                this.column++;
            }

            foreach (MapAttribute attribute in mapNode.Attributes)
            {
                this.AddSingleXmlCell(linkMap, path, attribute);
                this.column++;
            }
            foreach (MapNode childNode in mapNode.Nodes)
            {
                this.AddSingleXmlCells(childNode, path, linkMap);
            }
        }

        /// <summary>
        /// Registers a single XML cell at the cursor, named in A1 style, with the map's connection
        /// id or 0 when the map has no data binding. The caller advances the cursor.
        /// </summary>
        private SingleXmlCell AddSingleXmlCell(XmlMap linkMap, string path, MapAttribute attribute)
        {
            int index;
            index = this.sheet.TableSingleCells.Add();

            SingleXmlCell singleCell;
            singleCell = this.sheet.TableSingleCells[index];
            singleCell.RefName = CellsHelper.CellIndexToName(this.row, this.column);
            if (linkMap.DataBinding != null)
            {
                singleCell.ConnectionId = linkMap.DataBinding.ConnectionId;
            }
            else
            {
                singleCell.ConnectionId = 0;
            }

            XmlCellProperty cellProperty;
            cellProperty = new XmlCellProperty();
            singleCell.XmlCellProperty = cellProperty;
            cellProperty.Id = 1;

            string uniqueName;
            string newPath;
            // A null or text attribute maps the element itself; otherwise the path gets "/@name",
            // e.g. "/root/item/@id".
            if (attribute == null || attribute.isXmlText == true)
            {
                uniqueName = path.Substring(path.LastIndexOf('/') + 1);
                newPath = path;
            }
            else
            {
                newPath = path + "/@" + attribute.name;
                uniqueName = attribute.name;
            }

            cellProperty.UniqueName = uniqueName;

            XmlColumnProperty columnProperty;
            columnProperty = new XmlColumnProperty();
            cellProperty.XmlProperty = columnProperty;
            columnProperty.MapId = linkMap.Id;
            columnProperty.Path = newPath;
            // The == comparison on strings handles a null Type, so an attribute without a type
            // gets the string data type.
            if (attribute != null && attribute.Type == "xsd:integer")
            {
                columnProperty.DataType = XmlDataType.XsInteger;
            }
            else
            {
                columnProperty.DataType = XmlDataType.XsString;
            }

            return singleCell;
        }

        /// <summary>
        /// True when the node or any descendant is marked repeating; the search stops at the first
        /// hit.
        /// </summary>
        private bool CheckRepeat(MapNode mapNode)
        {
            if (mapNode.IsMuti)
            {
                return true;
            }
            foreach (MapNode childNode in mapNode.Nodes)
            {
                if (CheckRepeat(childNode))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Collects the mapped areas on the sheet: a one-cell area with a null table for each
        /// single XML cell that has an XML property, and one area carrying its table for each
        /// table.
        /// </summary>
        private ArrayList GatherTableCellAreas()
        {
            ArrayList tableCellAreas = new ArrayList();

            foreach (SingleXmlCell singleCell in this.sheet.TableSingleCells)
            {
                if (singleCell.XmlCellProperty != null &&
                        singleCell.XmlCellProperty.XmlProperty != null)
                {
                    int row;
                    int column;
                    CellsHelper.CellNameToIndex(singleCell.RefName, out row, out column);
                    TableCellArea tableCellArea = new TableCellArea(row, column, row, column, null);
                    tableCellAreas.Add(tableCellArea);
                }
            }

            if (this.sheet.HasListObject)
            {
                foreach (ListObject listObject in this.sheet.m_ListObjects)
                {
                    TableCellArea tableCellArea = new TableCellArea(listObject.StartRow, listObject.StartColumn,
                            listObject.EndRow, listObject.EndColumn, listObject);
                    tableCellAreas.Add(tableCellArea);
                }
            }

            return tableCellAreas;
        }

        /// <summary>
        /// Decides against the first stored area that intersects the given one. A single XML cell,
        /// or a table the area starts above or left of, throws; a table bound to another map
        /// throws; an unbound table is returned; a table of the same map is returned only if none
        /// of its overlapped columns already has an XML property. Returns null when nothing
        /// intersects.
        /// </summary>
        private static ListObject CheckTableCellAreas(ArrayList tableCellAreas, CellArea cellArea, int linkMapId)
        {
            foreach (TableCellArea tableCellArea in tableCellAreas)
            {
                if (tableCellArea.IsIntersect(cellArea))
                {
                    if (tableCellArea.IsTableSingleCells)
                    {
                        throw new System.ArgumentException("The cell or table column is already mapped.");
                    }
                    if (cellArea.StartRow < tableCellArea.CellArea.StartRow ||
                            cellArea.StartColumn < tableCellArea.CellArea.StartColumn)
                    {
                        throw new System.ArgumentException("This operation would overlap an existing table.");
                    }

                    ListObject listObject = tableCellArea.Table;
                    int mapId = listObject.MapId;

                    if (mapId != -1 && mapId != linkMapId)
                    {
                        throw new System.ArgumentException("The XML table is bound to a different XML map");
                    }
                    if (mapId == -1)
                    {
                        return listObject;
                    }

                    int ln;
                    // Example: area columns 3..6 against table columns 2..4 checks columns 3 and
                    // 4, which are list indexes 1 and 2.
                    ln = System.Math.Min(cellArea.EndColumn, listObject.EndColumn);
                    for (int i = cellArea.StartColumn; i <= ln; i++)
                    {
                        ListColumn listColumn = listObject.ListColumns[i - listObject.StartColumn];
                        if (listColumn.Property != null)
                        {
                            throw new System.ArgumentException("The cell or table column is already mapped.");
                        }
                    }
                    return listObject;
                }
            }

            return null;
        }

        /// <summary>
        /// Throws ArgumentException naming the first already-linked element or attribute found in a
        /// depth-first walk of the subtree.
        /// </summary>
        private static void CheckElementIsLinked(MapNode mapNode, string path)
        {
            path = path + "/" + mapNode.Name;

            if (mapNode.IsLinked)
            {
                throw new System.ArgumentException("The element[" + path + "] already been mapped.");
            }

            foreach (MapAttribute attribute in mapNode.Attributes)
            {
                if (attribute.IsLinked)
                {
                    throw new System.ArgumentException("The element[" + path + "/" + attribute.name + "] already been mapped.");
                }
            }

            foreach (MapNode childNode in mapNode.Nodes)
            {
                CheckElementIsLinked(childNode, path);
            }
        }

        /// <summary>
        /// Adds one to columnCount for each leaf element without attributes and one for each
        /// attribute in the subtree, matching the columns UpdateTableColumns and AddSingleXmlCells
        /// create.
        /// </summary>
        private void CalcColumnCount(MapNode mapNode, string path)
        {
            path = path + "/" + mapNode.Name;

            if (mapNode.Attributes.Count == 0 && mapNode.Nodes.Count == 0)
            {
                this.columnCount++;
            }

            foreach (MapAttribute attribute in mapNode.Attributes)
            {
                this.columnCount++;
            }
            foreach (MapNode childNode in mapNode.Nodes)
            {
                CalcColumnCount(childNode, path);
            }
        }
    }
}
