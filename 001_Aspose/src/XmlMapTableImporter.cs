/*
 * Imports one XPath of a named XML map onto a worksheet from an anchor cell, either as single-cell
 * mappings laid out left to right or as a two-row table holding a header and one data row.
 * ImportXmlPath resolves the path to an element node, or else to an attribute of its parent,
 * rejects nodes with siblings, sizes the target area, and first tries to reuse or extend a table
 * that overlaps or touches that area. The cell and table regions already on the sheet are gathered
 * once, and every lookup consults them. currentColumn is the shared cursor: each placed column
 * advances it by one, so the column count and the placement walks must visit nodes in the same
 * order.
 */
using System;
using System.Collections;
using Aspose.Cells;
using Aspose.Cells.Tables;

/// <summary>
/// 为单元格单个XML映射导入XML数据
/// </summary>
/// <remarks>主要处理一个XML节点对应一个列的情形.</remarks>
internal sealed class XmlMapTableImporter
{
	[FieldFlag]
	Cells cells;

	[FieldFlag]
	string mapName;

	int startRow;

	int startColumn;

	/// <summary>
	/// Cursor for the next column to fill; it moves right by one per placed column, while
	/// currentRow stays at the start row throughout.
	/// </summary>
	int currentRow;

	int currentColumn;

	[FieldFlag]
	string xPath;
	[FieldFlag]
	Worksheet worksheet;
	[FieldFlag]
	WorksheetCollection worksheets;
	/// <summary>
	/// Width of the target area in columns: set to 1 for an attribute path, otherwise accumulated
	/// by CountColumns.
	/// </summary>
	int columnCount;

	/// <summary>
	/// Both cursors start at the anchor cell, and the worksheet and its collection come from the
	/// given Cells.
	/// </summary>
	internal XmlMapTableImporter(
		Cells c,
		string name,
		int row,
		int column,
		string path)
	{
		this.cells = c;
		this.mapName = name;
		this.startRow = row;
		this.startColumn = column;
		this.currentRow = row;
		this.currentColumn = column;
		this.xPath = path;
		this.worksheet = c.Worksheet;
		this.worksheets = c.GetWorksheets();
	}
	internal void ImportXmlPath()
	{
		XmlMap xmlMap = this.worksheets.XmlMaps.GetByName(this.mapName);
		// An unknown map name makes the import a no-op.
		if (xmlMap == null)
		{
			return;
		}
		ListObject newList;
		Hashtable xPathMap = xmlMap.GetXPathTable();
		ArrayList listAreas = this.CollectOccupiedAreas();
		// The table is keyed by XPath, so a miss means the path may end in an attribute rather
		// than an element.
		XmlNodeDef si = (XmlNodeDef)xPathMap[this.xPath];
		if (si == null)
		{
			// Splits, for example, '/root/item/id' into the parent '/root/item' and the step 'id',
			// which is then looked up among the parent's attributes.
			int li = this.xPath.LastIndexOf('/');
			string parentXPath = this.xPath.Substring(0, li);
			si = (XmlNodeDef)xPathMap[parentXPath];
			if (si == null)
			{
				return;
			}
			string columnXPath = this.xPath.Substring(li + 1);
			TextOutputState column = si.FindAttribute(columnXPath);
			if (column == null)
			{
				return;
			}
			if (column.HasMarker())
			{
				throw new ArgumentException("XmlMap is compilcatd. XPath " + this.xPath + " contains siblings.");
			}
			this.columnCount = 1;
			// A non-repeating parent maps to one cell, while a repeating one needs a table with a
			// header row and one data row, hence EndRow = startRow + 1.
			if (!(si.IsRepeating))
			{
				CellArea path = default(CellArea);
				path.StartRow = this.startRow;
				path.StartColumn = this.startColumn;
				path.EndRow = this.startRow;
				path.EndColumn = this.startColumn;
				ListObject listObject = FindListInArea(listAreas, path, xmlMap.GetMapId());
				// An existing or neighbouring table is tried first; a plain single-cell mapping is
				// added only when none fits.
				if (this.TryMapSingleColumn(listObject, column, parentXPath, xmlMap, path, listAreas))
				{
					return;
				}
				this.AddSingleCellMapping(xmlMap, parentXPath, column);
				this.currentColumn++;
				return;
			}
			else
			{
				CellArea firstRowArea = default(CellArea);
				firstRowArea.StartRow = this.startRow;
				firstRowArea.StartColumn = this.startColumn;
				firstRowArea.EndRow = this.startRow + 1;
				firstRowArea.EndColumn = this.startColumn;
				newList = FindListInArea(listAreas, firstRowArea, xmlMap.GetMapId());
				if (this.TryMapSingleColumn(newList, column, parentXPath, xmlMap, firstRowArea, listAreas))
				{
					return;
				}
				// AddEmpty returns the new table's index; the rows are set before the column is
				// created, and the end column then follows from how many columns the table holds.
				int index = this.worksheet.GetListObjectCollection().AddEmpty();
				newList = this.worksheet.InternalListObjects[index];
				newList.SetStartRow(this.startRow);
				newList.SetEndRow(this.startRow + 1);
				ListColumn tsc = XmlMapBinder.CreateListColumn(xmlMap, newList, parentXPath, 0, column);
				// The header cell gets the name CreateListColumn chose.
				this.cells[this.currentRow, this.currentColumn].PutValue(tsc.Name);
				this.currentColumn++;
				newList.SetStartColumn(this.startColumn);
				newList.SetEndColumn(this.startColumn + newList.ListColumns.Count - 1);
				this.FinishList(newList, xmlMap);
				this.worksheet.AutoFitColumns(newList.StartRow, newList.StartColumn, newList.EndRow, newList.EndColumn);
				return;
			}
		}
		// For an element node the list path is its parent; each recursive helper appends node
		// names again, so '/root/item' gives '/root' here and the walk rebuilds '/root/item'.
		string listXPath = this.xPath.Substring(0, this.xPath.LastIndexOf('/'));
		CheckNoSiblings(si, listXPath);
		// True when this node or any descendant element repeats; only then is a table built,
		// otherwise each column becomes a single-cell mapping.
		bool noMapping = this.ContainsRepeating(si);
		// Example: node item with attribute id and leaf children name and price counts 3 columns
		// (id, name, price); item adds none for itself because it has an attribute.
		this.CountColumns(si, listXPath);
		if (!noMapping)
		{
			CellArea area = default(CellArea);
			area.StartRow = this.startRow;
			area.StartColumn = this.startColumn;
			area.EndRow = this.startRow;
			// One row wide enough for every column; with start column 2 and 3 columns it spans
			// columns 2 to 4.
			area.EndColumn = this.startColumn + this.columnCount - 1;
			ListObject listObject = FindListInArea(listAreas, area, xmlMap.GetMapId());
			if (this.TryMapNodeColumns(listObject, si, listXPath, xmlMap, area, listAreas))
			{
				return;
			}
			this.AddCellMappings(si, listXPath, xmlMap);
			return;
		}
		// The same width over two rows, a header plus one data row.
		CellArea area2 = default(CellArea);
		area2.StartRow = this.startRow;
		area2.StartColumn = this.startColumn;
		area2.EndRow = this.startRow + 1;
		area2.EndColumn = this.startColumn + this.columnCount - 1;
		newList = FindListInArea(listAreas, area2, xmlMap.GetMapId());
		if (this.TryMapNodeColumns(newList, si, listXPath, xmlMap, area2, listAreas))
		{
			return;
		}
		int index2 = this.worksheet.GetListObjectCollection().AddEmpty();
		newList = this.worksheet.InternalListObjects[index2];
		newList.SetStartRow(this.startRow);
		newList.SetEndRow(this.startRow + 1);
		this.AddListColumns(si, listXPath, xmlMap, newList, 0);
		newList.SetStartColumn(this.startColumn);
		newList.SetEndColumn(this.startColumn + newList.ListColumns.Count - 1);
		this.FinishList(newList, xmlMap);
		this.worksheet.AutoFitColumns(newList.StartRow, newList.StartColumn, newList.EndRow, newList.EndColumn);
	}
	/// <summary>
	/// Tries three ways to place the node's columns into a table: one overlapping the area, one
	/// ending just left of it on the same start row, and one starting just right of it. Returns
	/// false when none applies, leaving the caller to build a table or cell mappings.
	/// </summary>
	private bool TryMapNodeColumns(ListObject candidate, XmlNodeDef node, string path, XmlMap map, CellArea area, ArrayList areas)
	{
		ListObject list = candidate;
		if (list != null)
		{
			// An overlapping table that cannot grow over cells held by other mappings is fatal,
			// whereas the neighbour cases just move on.
			if (!this.CanExtendList(list, area, areas, map))
			{
				throw new ArgumentException("XMlMap is compilcatd.");
			}
			// A table bound to no XML map (id -1) is adopted, and its column names are first
			// replaced by their display text.
			if (list.GetXmlMapId() == -1)
			{
				this.ResetColumnNames(list);
			}
			// New columns are numbered after the existing ones; columns that fall inside the table
			// reuse the existing ListColumns instead.
			this.AddListColumns(node, path, map, list, list.ListColumns.GetItemCount());
			int oldEndColumn = list.EndColumn;
			list.SetEndColumn(list.StartColumn + list.ListColumns.Count - 1);
			this.FinishList(list, map);
			// Only the newly added columns are auto-fitted; for example, an old end of 4 and an
			// area end of 6 fit columns 5 to 6.
			if (oldEndColumn < area.EndColumn)
			{
				this.worksheet.AutoFitColumns(list.StartRow, oldEndColumn + 1, list.EndRow, area.EndColumn);
			}
			return true;
		}
		else
		{
			// Column 0 has no left neighbour.
			if (area.StartColumn > 0)
			{
				list = this.FindListEndingAt(areas, area.StartRow, area.StartColumn - 1);
				if (list != null && this.CanExtendList(list, area, areas, map))
				{
					if (list.GetXmlMapId() == -1)
					{
						this.ResetColumnNames(list);
					}
					// currentColumn lies past this table's end, so every column is appended on the
					// right.
					this.AddListColumns(node, path, map, list, list.ListColumns.GetItemCount());
					list.SetEndColumn(list.StartColumn + list.ListColumns.Count - 1);
					this.FinishList(list, map);
					this.worksheet.AutoFitColumns(list.StartRow, area.StartColumn, list.EndRow, area.EndColumn);
					return true;
				}
			}
			int maxColumnIndex = GetMaxColumnIndex(this.worksheet.GetWorkbook());
			// A table just right of the area can exist only when the area ends before the format's
			// last column.
			if (area.EndColumn < maxColumnIndex)
			{
				list = this.FindListStartingAt(areas, area.StartRow, area.EndColumn + 1);
				if (list != null && this.CanExtendList(list, area, areas, map))
				{
					if (list.GetXmlMapId() == -1)
					{
						this.ResetColumnNames(list);
					}
					// currentColumn lies before this table's start, so each new column is inserted
					// at offset currentColumn - startColumn, keeping their order at the front; the
					// start then moves left to the anchor.
					this.AddListColumns(node, path, map, list, list.ListColumns.GetItemCount());
					list.SetStartColumn(this.startColumn);
					list.SetEndColumn(list.StartColumn + list.ListColumns.Count - 1);
					this.FinishList(list, map);
					this.worksheet.AutoFitColumns(list.StartRow, area.StartColumn, list.EndRow, area.EndColumn);
					return true;
				}
			}
			return false;
		}
	}

	/// <summary>
	/// Single-attribute counterpart of TryMapNodeColumns, with the same overlap, left-neighbour and
	/// right-neighbour cases; on success it places one column and advances currentColumn by one.
	/// </summary>
	private bool TryMapSingleColumn(
		ListObject candidate, TextOutputState attribute, string path, XmlMap map, CellArea area, ArrayList areas)
	{
		ListObject listObject = candidate;
		if (listObject != null && this.CanExtendList(listObject, area, areas, map))
		{
			if (listObject.GetXmlMapId() == -1)
			{
				this.ResetColumnNames(listObject);
			}
			// Reuses the column under the area's start; for example, a table starting at column 2
			// and an area at column 3 give ListColumns[1].
			ListColumn listColumn = listObject.ListColumns[area.StartColumn - listObject.StartColumn];
			ConfigureColumn(map, listColumn, path, attribute);
			this.currentColumn++;
			this.FinishList(listObject, map);
			return true;
		}
		if (area.StartColumn > 0)
		{
			listObject = this.FindListEndingAt(areas, area.StartRow, area.StartColumn - 1);
			if (listObject != null && this.CanExtendList(listObject, area, areas, map))
			{
				if (listObject.GetXmlMapId() == -1)
				{
					this.ResetColumnNames(listObject);
				}
				// Appended at the end, with its header written in the current cell just past the
				// old end column.
				ListColumn tsc = XmlMapBinder.CreateListColumn(map, listObject, path, listObject.ListColumns.GetItemCount(), attribute);
				this.cells[this.currentRow, this.currentColumn].PutValue(tsc.Name);
				this.currentColumn++;
				listObject.SetEndColumn(listObject.StartColumn + listObject.ListColumns.Count - 1);
				this.FinishList(listObject, map);
				this.worksheet.AutoFitColumns(listObject.StartRow, area.StartColumn, listObject.EndRow, area.EndColumn);
				return true;
			}
		}
		int maxColumnIndex = GetMaxColumnIndex(this.worksheet.GetWorkbook());
		if (area.EndColumn < maxColumnIndex)
		{
			listObject = this.FindListStartingAt(areas, area.StartRow, area.EndColumn + 1);
			if (listObject != null && this.CanExtendList(listObject, area, areas, map))
			{
				if (listObject.GetXmlMapId() == -1)
				{
					this.ResetColumnNames(listObject);
				}
				// Inserted at position 0, so the new column becomes the table's first.
				ListColumn tsc2 = XmlMapBinder.CreateListColumnAt(map, listObject, path, listObject.ListColumns.GetItemCount(), attribute, 0);
				this.cells[this.currentRow, this.currentColumn].PutValue(tsc2.Name);
				this.currentColumn++;
				listObject.SetStartColumn(this.startColumn);
				listObject.SetEndColumn(listObject.StartColumn + listObject.ListColumns.Count - 1);
				this.FinishList(listObject, map);
				this.worksheet.AutoFitColumns(listObject.StartRow, area.StartColumn, listObject.EndRow, area.EndColumn);
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Decides whether the table can widen to cover the area. When the area sticks out of the
	/// table, the strip beside it over the table's rows is passed to FindListInArea, and an
	/// exception from that call means the strip is held by something else; the returned table is
	/// ignored. Example: table columns 2-4 and area columns 3-6 check columns 5-6. An area inside
	/// the table gives true.
	/// </summary>
	private bool
	CanExtendList(ListObject list, CellArea area, ArrayList areas, XmlMap map)
	{
		bool lp = true;
		if (area.EndColumn > list.EndColumn || area.StartColumn < list.StartColumn)
		{
			CellArea pos = default(CellArea);
			pos.StartRow = list.StartRow;
			if (area.EndColumn > list.EndColumn)
			{
				pos.StartColumn = list.EndColumn + 1;
			}
			else
			{
				pos.StartColumn = area.StartColumn;
			}
			pos.EndRow = list.EndRow;
			if (area.StartColumn < list.StartColumn)
			{
				pos.EndColumn = list.StartColumn - 1;
			}
			else
			{
				pos.EndColumn = area.EndColumn;
			}
			try
			{
				FindListInArea(areas, pos, map.GetMapId());
			}
			catch
			{
				lp = false;
			}
		}
		return lp;
	}
	/// <summary>
	/// Renames every column from its original name through display-text conversion.
	/// </summary>
	private void ResetColumnNames(ListObject list)
	{
		foreach (ListColumn col in list.ListColumns)
		{
			col.SetName(EnumStringConverter.ToDisplayText(col.OriginalName));
		}
	}
	/// <summary>
	/// Run after every table change: sets the autofilter over the table's full range, style
	/// Medium2, XML as the data source, and the map's connection id when a data binding exists.
	/// </summary>
	private void FinishList(ListObject list, XmlMap map)
	{
		list.GetAutoFilter().SetRange(XmlMapBinder.GetTableRangeAddress(list), false);
		list.TableStyleType = TableStyleType.TableStyleMedium2;
		list.SourceType = TableDataSourceType.XML;
		if (map.DataBinding != null)
		{
			list.SetConnectionId(map.DataBinding.GetConnectionId());
		}
	}
	/// <summary>
	/// Depth-first walk that places one column per attribute-less leaf element and per attribute,
	/// in CountColumns' order, then recurses into children. For each column, currentColumn relative
	/// to the table decides: past the end or no columns yet appends at listIndex, left of the start
	/// inserts at offset currentColumn - startColumn, and inside reconfigures the existing column.
	/// Returns the next free list index.
	/// </summary>
	private int AddListColumns(XmlNodeDef node, string path, XmlMap map, ListObject list, int index)
	{
		int listIndex = index;
		path = path + "/" + node.Name;
		if (node.Attributes.Count == 0 && node.Children.Count == 0)
		{
			if (this.currentColumn > list.EndColumn || list.ListColumns == null || list.ListColumns.Count == 0)
			{
				ListColumn col1 = XmlMapBinder.CreateListColumn(map, list, path, listIndex, null);
				listIndex++;
				// Headers go in the table's first row.
				this.cells[list.StartRow, this.currentColumn].PutValue(col1.Name);
			}
			else if (this.currentColumn < list.StartColumn)
			{
				ListColumn col1 = XmlMapBinder.CreateListColumnAt(map, list, path, listIndex, null, this.currentColumn - this.startColumn);
				listIndex++;
				this.cells[list.StartRow, this.currentColumn].PutValue(col1.Name);
			}
			else
			{
				ListColumn col1 = list.ListColumns[this.currentColumn - list.StartColumn];
				ConfigureColumn(map, col1, path, null);
			}
			this.currentColumn++;
		}
		foreach (TextOutputState attr in node.Attributes)
		{
			if (this.currentColumn > list.EndColumn || list.ListColumns == null || list.ListColumns.Count == 0)
			{
				ListColumn col = XmlMapBinder.CreateListColumn(map, list, path, listIndex, attr);
				listIndex++;
				this.cells[list.StartRow, this.currentColumn].PutValue(col.Name);
			}
			else if (this.currentColumn < list.StartColumn)
			{
				ListColumn col = XmlMapBinder.CreateListColumnAt(map, list, path, listIndex, attr, this.currentColumn - this.startColumn);
				listIndex++;
				this.cells[list.StartRow, this.currentColumn].PutValue(col.Name);
			}
			else
			{
				ListColumn col = list.ListColumns[this.currentColumn - list.StartColumn];
				ConfigureColumn(map, col, path, attr);
			}
			this.currentColumn++;
		}
		foreach (XmlNodeDef child in node.Children)
		{
			listIndex = this.AddListColumns(child, path, map, list, listIndex);
		}
		return listIndex;
	}
	private static ListColumn ConfigureColumn(
		XmlMap map, ListColumn column, string path, TextOutputState attribute)
	{
		string elementName;
		string xpath;
		if (attribute != null && attribute.Content.Length > 0 && !(attribute.IsRoot))
		{
			elementName = attribute.Content;
			xpath = path + "/@" + attribute.Content;
		}
		else
		{
			elementName = path.Substring(path.LastIndexOf('/') + 1);
			xpath = path;
		}
		column.SetName(elementName);
		column.SetXmlMapping(new NameEntry2());
		column.GetXmlMapping().SetNumber(map.GetMapId());
		// A caption of "0" makes the mapping optional; anything else, including having no
		// attribute, makes it required.
		if (attribute != null && attribute.Caption != null && attribute.Caption == "0")
		{
			column.GetXmlMapping().SetKind(ValueType.Optional);
		}
		else
		{
			column.GetXmlMapping().SetKind(ValueType.Required);
		}
		column.GetXmlMapping().SetText(xpath);
		return column;
	}
	/// <summary>
	/// Returns the table of the first non-detached region whose top row equals row and whose last
	/// column equals column, that is, a table directly left of the given cell, or null if none.
	/// </summary>
	private ListObject FindListEndingAt(ArrayList areas, int row, int column)
	{
		foreach (TableRegion pair in areas)
		{
			if (!pair.IsDetached() && pair.GetArea().StartRow == row && pair.GetArea().EndColumn == column)
			{
				return pair.GetTable();
			}
		}
		return null;
	}
	/// <summary>
	/// Mirror of FindListEndingAt: finds a table whose first column is the given column, directly
	/// right of the area.
	/// </summary>
	private ListObject FindListStartingAt(ArrayList areas, int row, int column)
	{
		foreach (TableRegion pair in areas)
		{
			if (!pair.IsDetached() && pair.GetArea().StartRow == row && pair.GetArea().StartColumn == column)
			{
				return pair.GetTable();
			}
		}
		return null;
	}
	// 获取最大列索引
	private static int GetMaxColumnIndex(Workbook workbook)
	{
		// Last zero-based column index: 16383 for the 16,384 columns of xlsx, and 255 for the 256
		// columns otherwise.
		if (workbook.IsXlsxFormat())
		{
			return 16383;
		}
		return 255;
	}
	/// <summary>
	/// Non-table counterpart of AddListColumns: it uses the same traversal order, but each leaf or
	/// attribute becomes a single-cell mapping in currentRow, laid out left to right.
	/// </summary>
	private void AddCellMappings(XmlNodeDef node, string path, XmlMap map)
	{
		path = path + "/" + node.Name;
		if (node.Attributes.Count == 0 && node.Children.Count == 0)
		{
			this.AddSingleCellMapping(map, path, null);
			this.currentColumn++;
		}
		foreach (TextOutputState attr in node.Attributes)
		{
			this.AddSingleCellMapping(map, path, attr);
			this.currentColumn++;
		}
		foreach (XmlNodeDef ch in node.Children)
		{
			this.AddCellMappings(ch, path, map);
		}
	}
	/// <summary>
	/// Adds a single-cell range entry at the cursor holding the connection id, which is 0 without a
	/// data binding, and a ValueSlot whose NameEntry2 carries the map id, the XPath and the
	/// required or optional kind.
	/// </summary>
	private RangeReference
	AddSingleCellMapping(XmlMap map, string path, TextOutputState attribute)
	{
		int index = this.worksheet.GetSingleCellRanges().AddItem();
		RangeReference cn = this.worksheet.GetSingleCellRanges()[index];
		// Stored by A1 name, so zero-based row 2, column 1 becomes "B3".
		cn.AreaText(CellsHelper.CellIndexToName(this.currentRow, this.currentColumn));
		if (map.DataBinding != null)
		{
			cn.Ordinal2(map.DataBinding.GetConnectionId());
		}
		else
		{
			cn.Ordinal2(0);
		}
		ValueSlot cc = new ValueSlot();
		cn.Criteria(cc);
		cc.SetIndex(1);
		string elementName;
		string xpath;
		// A null or root attribute maps the element itself; otherwise the XPath gets '/@' plus the
		// attribute's content.
		if (attribute == null || attribute.IsRoot)
		{
			elementName = path.Substring(path.LastIndexOf('/') + 1);
			xpath = path;
		}
		else
		{
			xpath = path + "/@" + attribute.Content;
			elementName = attribute.Content;
		}
		cc.SetLabel(elementName);
		NameEntry2 af = new NameEntry2();
		cc.SetOwner(af);
		af.SetNumber(map.GetMapId());
		af.SetText(xpath);
		if (attribute != null && attribute.Caption == "0")
		{
			af.SetKind(ValueType.Optional);
		}
		else
		{
			af.SetKind(ValueType.Required);
		}
		return cn;
	}
	private bool ContainsRepeating(XmlNodeDef node)
	{
		// Only elements are checked, so attributes never make the result true.
		if (node.IsRepeating)
		{
			return true;
		}
		foreach (XmlNodeDef pch in node.Children)
		{
			if (this.ContainsRepeating(pch))
			{
				return true;
			}
		}
		return false;
	}
	// 收集已被映射单元格和列表占用的区域
	private ArrayList CollectOccupiedAreas()
	{
		// Single-cell mappings count only when they carry criteria with an owner, and each becomes
		// a one-cell region with no table; every table on the sheet is added with its full range.
		ArrayList last = new ArrayList();
		foreach (RangeReference cell in this.worksheet.GetSingleCellRanges())
		{
			if (cell.Criteria() != null && cell.Criteria().GetOwner() != null)
			{
				int r, c;
				// The stored A1 name is turned back into a zero-based row and column.
				CellsHelper.CellNameToIndex(cell.AreaText(), out r, out c);
				TableRegion ap = new TableRegion(r, c, r, c, null);
				last.Add(ap);
			}
		}
		if (this.worksheet.HasListObjects())
		{
			foreach (ListObject lo in this.worksheet.InternalListObjects)
			{
				TableRegion ap = new TableRegion(lo.StartRow, lo.StartColumn, lo.EndRow, lo.EndColumn, lo);
				last.Add(ap);
			}
		}
		return last;
	}
	/// <summary>
	/// 在Area中查找可以使用的列表
	/// </summary>
	private static ListObject FindListInArea(
		ArrayList garmenix, CellArea pos, int listSig)
	{
		// Only the first region intersecting pos decides. It throws when that region is detached,
		// when pos starts above or left of it, when its table belongs to another map, or when an
		// overlapped column already has an XML mapping; otherwise it returns that table. Null
		// means no region intersects.
		foreach (TableRegion pair in garmenix)
		{
			if (pair.IntersectsArea(pos))
			{
				if (pair.IsDetached())
				{
					throw new ArgumentException("XMlMap is compilcatd. List is occupied by other XmlMapping .");
				}
				if (pos.StartRow < pair.GetArea().StartRow || pos.StartColumn < pair.GetArea().StartColumn)
				{
					throw new ArgumentException("XMlMap is compilcatd");//startRow or startColumn will be modified
				}
				ListObject l = pair.GetTable();
				int lixml = l.GetXmlMapId();
				if (lixml != -1 && lixml != listSig)
				{
					// 被其他的map占据
					throw new ArgumentException("XMlMap is compilcatd.");
				}
				// 没被XmlMap占据
				if (lixml == -1)
				{
					return l;
				}
				else
				{
					// 用过的list, 不能使用
					int maxCol = Math.Min(pos.EndColumn, l.EndColumn);
					// Checks columns from the start of pos up to the smaller end; for example, pos
					// 3-6 on a table ending at column 4 checks columns 3 and 4.
					for (int j = pos.StartColumn; j <= maxCol; j++)
					{
						if (l.ListColumns[j - l.StartColumn].GetXmlMapping() != null)
						{
							throw new ArgumentException("XMlMap is compilcatd. List is occupied by other XmlMapping .");
						}
					}
					return l;
				}
			}
		}
		return null;
	}
	/// <summary>
	/// Recursively rejects the subtree when any element has siblings or any attribute has the
	/// marker, naming the offending XPath in the exception.
	/// </summary>
	private static void CheckNoSiblings(XmlNodeDef node, string path)
	{
		path = path + "/" + node.Name;
		if (node.HasSiblings())
		{
			throw new ArgumentException("XmlMap is compilcatd. XPath " + path + " contains siblings.");
		}
		foreach (TextOutputState a in node.Attributes)
		{
			if (a.HasMarker())
			{
				throw new ArgumentException("XmlMap is compilcatd. XPath " + path + "/" + a.Content + " contains siblings.");
			}
		}
		foreach (XmlNodeDef c in node.Children)
		{
			CheckNoSiblings(c, path);
		}
	}
	/// <summary>
	/// Adds to columnCount without resetting it, counting in the same order that AddListColumns and
	/// AddCellMappings place columns.
	/// </summary>
	private void CountColumns(XmlNodeDef node, string path)
	{
		path = path + "/" + node.Name;
		if (node.Attributes.Count == 0 && node.Children.Count == 0)
		{
			this.columnCount++;
		}
		foreach (TextOutputState a in node.Attributes)
		{
			this.columnCount++;
		}
		foreach (XmlNodeDef c in node.Children)
		{
			this.CountColumns(c, path);
		}
	}
}
