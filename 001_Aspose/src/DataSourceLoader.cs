/*
 * Reads one worksheet element from an XML token stream into a workbook sheet. It handles
 * protection attributes, column and row definitions with outline levels, cell values and formulas,
 * merges, rich text, hyperlinks, comments, shapes, conditional formats and data-source
 * descriptors. Load walks the element's children and hands each one to a reader method. Those
 * methods share the cursor fields (rowIndex, columnIndex, outlineLevel) and the row-store state
 * (rowFormat, rowTemplate, rowNode, currentRow, currentNode and the two positions), so they must
 * run in document order on one instance. Range lists filled while cells are read, along with
 * collected data sources, are turned into sheet objects by ApplyPendingItems at the end of Load.
 * The static helpers near the end rewrite bracketed formula text into A1 form and touch no
 * instance state.
 */
using System;
using Aspose.Cells;
using Aspose.Cells.ExternalConnections;

internal sealed class DataSourceLoader
{
	/// <summary>
	/// Token reader for the sheet being loaded, set by Load. Every reader method leaves it just
	/// past the element it consumed, so the caller's loop can continue with AdvanceToStart.
	/// </summary>
	[FieldFlag]
	private XmlTokenReader reader;

	/// <summary>
	/// Workbook-wide context. Its tables resolve the names of column styles, row formats, fonts,
	/// validations and range formats, and it holds the lazily created formula parsers.
	/// </summary>
	private WorkbookContext2 context;

	/// <summary>
	/// Per-sheet context for the sheet being loaded. It holds the column defaults used by
	/// ReadColumn and ReadCell and the lists of formats and validations registered for this sheet.
	/// </summary>
	private SheetContext2 sheetContext;

	/// <summary>
	/// Taken from the workbook's worksheets in the constructor and passed to every call that stores
	/// a string value in a cell record.
	/// </summary>
	[FieldFlag]
	private IItemCollection itemCollection;

	/// <summary>
	/// Current depth of nested group elements. ReadColumnGroup and ReadRowGroup raise it for their
	/// children and lower it on exit; columns and rows read inside a group are written with this
	/// level.
	/// </summary>
	private int outlineLevel;

	/// <summary>
	/// Zero-based index of the row being filled. It starts at -1 so the first ReadRow moves it to
	/// 0, and it skips past rows that were repeated with a count.
	/// </summary>
	private int rowIndex;

	/// <summary>
	/// Zero-based column cursor. ReadRow resets it to -1 for each row, and ReadCell and ReadColumn
	/// advance it, including their repeat counts.
	/// </summary>
	private int columnIndex;

	[FieldFlag]
	private Worksheet worksheet;

	[FieldFlag]
	private Cells cells;

	/// <summary>
	/// Fills the shape of each comment created from an eventXlrep child of a cell.
	/// </summary>
	private TextBodyFormatter textFormatter;

	/// <summary>
	/// Receives shape, link, object and script child elements together with the row and column they
	/// belong to.
	/// </summary>
	internal DrawingImporter extensionReader;

	/// <summary>
	/// Receives the "style" children found directly under the sheet element in Load.
	/// </summary>
	internal hbp objectReader;

	[FieldFlag]
	private RowCollection rows;

	[FieldFlag]
	private CellCollection cellCollection;

	/// <summary>
	/// Store node of the row currently being written. EnsureRowNode keeps it pointing at row
	/// rowFormat.yyf before cells are appended to it.
	/// </summary>
	private TreeNode rowNode;

	/// <summary>
	/// Row wrapper over rowNode. Cell objects are created from it using a position inside rowNode.
	/// </summary>
	private Row currentRow;

	/// <summary>
	/// Last row position found or inserted in cellCollection. It is fed back to onh as a search
	/// hint, so consecutive lookups start near the previous row.
	/// </summary>
	private int rowPosition;

	/// <summary>
	/// Position of the last cell touched within rowNode. A negative value returned by onh means the
	/// column is absent, and -value-1 is the position where AppendValue inserts it.
	/// </summary>
	private int cellPosition;

	/// <summary>
	/// Highest column index that received a cell record. Load passes it to cells.cbmz after all
	/// rows are read.
	/// </summary>
	private int maxColumn;

	/// <summary>
	/// Row record whose yyf field names the row that EnsureRowNode and CreateRowNode target. Loops
	/// over spans step yyf and afterwards reset it to rowIndex.
	/// </summary>
	private BorderStyles rowFormat;

	/// <summary>
	/// Copy of rowFormat that receives the height, hidden, collapsed, style and outline values of
	/// the row being defined. CreateRowNode inserts it instead of rowFormat when the new row is
	/// rowIndex itself.
	/// </summary>
	private BorderStyles rowTemplate;

	/// <summary>
	/// Record of the cell being built. ReadCell sets its style and value, and it is later reused
	/// when merging or applying rich text.
	/// </summary>
	[FieldFlag]
	private CellRecord4 currentRecord;

	/// <summary>
	/// Reusable record. It is reset to a column with bwag before each use and copied into the row
	/// store by AppendValue.
	/// </summary>
	private CellRecord4 scratchRecord = new CellRecord4();

	/// <summary>
	/// Cursor into a doubly linked chain of RowNode entries. EnsureRowNode inserts entries so that
	/// GetDepth values fall along next links, and CloseRowNodes removes entries from the tail.
	/// </summary>
	private RowNode currentNode;

	/// <summary>
	/// Starts at -1. Load sets it to the row after the cursor when a hyperlinksxml element begins.
	/// </summary>
	internal int pendingRowNumber = -1;

	/// <summary>
	/// Descriptors built by ReadDataSource for createwaterfallpr children of cells.
	/// ApplyDataSources turns them into connections, names and query tables after parsing.
	/// </summary>
	private System.Collections.Generic.List<CellRangeDescriptor> dataSources;

	[FieldFlag]
	private Hyperlink currentHyperlink;

	/// <summary>
	/// Builds the helper readers once per workbook context. Per-sheet state is set in Load, so one
	/// instance can load several sheets one after another.
	/// </summary>
	internal DataSourceLoader(WorkbookContext2 c)
	{
		context = c;
		itemCollection = c.ahzc.Worksheets.cjbz;
		textFormatter = new TextBodyFormatter(c);
		extensionReader = new DrawingImporter(c);
		objectReader = new hbp(c);
		dataSources = new System.Collections.Generic.List<CellRangeDescriptor>();
	}

	internal void Load(XmlTokenReader tokenReader, SheetContext2 sheet)
	{
		// RegisterRanges lists a rule or format for the sheet only while its range list is empty.
		// Without this reset, one used on an earlier sheet would never be listed for this one.
		ResetRangeLists();
		reader = tokenReader;
		sheetContext = sheet;
		worksheet = sheet.asmb;
		cells = worksheet.Cells;
		// Both cursors start at -1 because ReadRow and ReadCell increment them before use.
		columnIndex = (rowIndex = -1);
		outlineLevel = 0;
		if (tokenReader.HasAttributes())
		{
			while (tokenReader.MoveToNextAttribute())
			{
				string text = tokenReader.GetQualifiedName();
				if (text == "HasPassword")
				{
					// A true HasPassword value protects the sheet with ProtectionType.All. A false
					// or missing value leaves protection unchanged.
					if (tokenReader.ReadValueBool(false))
					{
						sheetContext.asmb.Protect(ProtectionType.All);
					}
				}
				else if (text == "ProtectType")
				{
					// Convert.FromBase64String throws FormatException on text that is not valid
					// base64, and nothing here catches it, so such a value ends Load.
					sheetContext.asmb.cizp().cgvu().abkj = System.Convert.FromBase64String(tokenReader.GetValue());
				}
			}
			// Moves the reader back from the attributes to the element itself, so IsEmptyElement
			// and Read act on the element and not on the last attribute.
			tokenReader.ResetToRoot();
		}
		// An empty sheet element has no rows. Returning here also skips the finishing steps and
		// ApplyPendingItems.
		if (tokenReader.IsEmptyElement())
		{
			tokenReader.SkipElementContent();
			return;
		}
		// Parsers that already exist are bound to this worksheet and set to row-parse mode before
		// any cell formula is read. ReadCell creates a missing parser on first use and configures
		// it the same way.
		if (context.ahzv != null)
		{
			context.ahzv.adry(worksheet);
			context.ahzv.SetRowParseMode();
		}
		if (context.ahzw != null)
		{
			context.ahzw.adry(worksheet);
			context.ahzw.SetRowParseMode();
		}
		cells.cbmz(1024, 1024, 64);
		// Rows are appended through cellCollection; the row cursors below are reset so that the
		// first EnsureRowNode starts a new chain.
		cellCollection = worksheet.Cells.cbnh();
		rows = cells.Rows;
		rowPosition = -1;
		cellPosition = -1;
		maxColumn = -1;
		rowNode = null;
		currentRow = null;
		rowFormat = null;
		currentNode = null;
		tokenReader.Read();
		while (DocumentHelpers.AdvanceToStart(tokenReader))
		{
			// Names are lowercased before matching, so sheet children are recognised regardless of
			// case.
			string text = tokenReader.GetQualifiedName().ToLower();
			switch (text)
			{
			case "style":
				objectReader.bgna(sheetContext, tokenReader);
				break;
			case "shapes":
				ReadExtensionElements(null);
				break;
			case "columngroups":
				ReadColumn();
				break;
			case "columnsxml":
				ReadRow();
				break;
			case "hyperlinksxml":
				pendingRowNumber = rowIndex + 1;
				ReadRows();
				break;
			case "conditionalformattings":
				ReadColumns();
				break;
			case "workbookattributes":
				ReadColumnGroup();
				break;
			case "rowgroupsxmlize":
				ReadRowGroup();
				break;
			case "querytables":
				// Inside querytables, only columnsxml children are read, as rows; every other
				// child is skipped whole.
				tokenReader.Read();
				while (DocumentHelpers.AdvanceToStart(tokenReader))
				{
					if (tokenReader.GetQualifiedName().ToLower() == "columnsxml")
					{
						ReadRow();
					}
					else
					{
						tokenReader.SkipElementContent();
					}
				}
				break;
			case "grouponrowcolums":
				ReadConditionalFormattings();
				break;
			case "metadatasrbundle":
				ReadMetadata();
				break;
			default:
				tokenReader.SkipElementContent();
				break;
			}
		}
		// int.MaxValue is greater than any row depth, so every node left in the chain is closed
		// before the cell collection is finished.
		CloseRowNodes(int.MaxValue);
		cellCollection.ong(-10, 0, 0, 0);
		cells.cbna();
		cells.cbmz((short)maxColumn);
		// Runs last because the range lists it applies are filled by cells and columns throughout
		// the parse.
		ApplyPendingItems();
	}

	private void ResetRangeLists()
	{
		// Every validation rule and every range format in the context gets a new, empty
		// MergedRowRanges, whether or not this sheet uses it.
		foreach (object value in context.aiaa.Values)
		{
			((DataValidationRule)value).ExtraData = new MergedRowRanges(4);
		}
		foreach (object value2 in context.ahzz.Values)
		{
			((iwa)value2).bqiw = new MergedRowRanges(4);
		}
	}

	private void ApplyPendingItems()
	{
		// Conditional formats come first, then validations, then data sources. Each step returns
		// at once when its list is empty.
		ApplyConditionalFormats();
		ApplyValidations();
		ApplyDataSources();
	}

	/// <summary>
	/// For each collected descriptor, creates a workbook connection, binds a name for the
	/// connection to the descriptor's cell area on this sheet, and adds a query table that uses the
	/// connection.
	/// </summary>
	private void ApplyDataSources()
	{
		if (dataSources.Count == 0)
		{
			return;
		}
		int index = worksheet.Index;
		foreach (CellRangeDescriptor item in dataSources)
		{
			string source = item.bpyd;
			int connectionId = -1;
			bool flag = false;
			ExternalConnection externalConnection = null;
			// FormulaParser5.ltm decides the connection kind. A true result creates a web query
			// connection through cfax with 4; a false result creates a ConnectionDefinition
			// through cfax with 6.
			if (FormulaParser5.ltm(source))
			{
				WebQueryConnection webQueryConnection = (WebQueryConnection)context.ahzc.DataConnections.cfax(0, 4, context.ahzc, null, out flag);
				externalConnection = webQueryConnection;
				webQueryConnection.cfbc = item.bpyd;
				connectionId = webQueryConnection.cezz;
				ParameterValue parameter = new ParameterValue();
				// bpyb holds the value read by ReadDataSource from an attribute; it becomes the
				// connection's single parameter.
				parameter.camt = item.bpyb;
				webQueryConnection.cfbg().pqe(parameter);
				webQueryConnection.IsHtmlTables = true;
				webQueryConnection.IsXmlSourceData = true;
				webQueryConnection.IsParsePre = true;
				webQueryConnection.IsConsecutive = true;
				webQueryConnection.IsXl2000 = true;
			}
			else
			{
				ConnectionDefinition textFileConnection = (ConnectionDefinition)context.ahzc.DataConnections.cfax(0, 6, context.ahzc, null, out flag);
				externalConnection = textFileConnection;
				textFileConnection.cfal = item.bpyd;
				connectionId = textFileConnection.cezz;
				// The first field of the ConnectionDefinition connection is typed as text.
				textFileConnection.bdas().apkx(0, DataFieldType.Text);
			}
			if (externalConnection != null)
			{
				externalConnection.cfai = 3;
				externalConnection.BackgroundRefresh = true;
				externalConnection.SaveData = true;
			}
			// cgam returns the index of a name for the connection's cfaf. cfzb then ties that name
			// to the descriptor's area on the sheet with this index.
			int nameIndex = worksheet.cixw.cjcq.cgam(0, externalConnection.cfaf);
			worksheet.cixw.cjcq[nameIndex].cfzb(index, item.bpyc);
			// A query table is added only when a connection id was obtained. It points to the
			// connection by cfaf and by id.
			if (connectionId != -1)
			{
				QueryTable queryTable = new QueryTable(worksheet);
				worksheet.cizt().cgyd(queryTable);
				queryTable.cgwg = externalConnection.cfaf;
				queryTable.cgwf = connectionId;
				queryTable.cgwe = 0;
				queryTable.cgxn(false);
				queryTable.cgxr(false);
				queryTable.cgxp(false);
				queryTable.cgxs(false);
				queryTable.cgxq(false);
				queryTable.cgxu(false);
			}
		}
	}

	/// <summary>
	/// Turns every validation rule that RegisterRanges listed for this sheet into a Validation
	/// object. The formula parser is created and bound if no cell formula created it earlier, and
	/// it is switched to SetNoFlagParseMode before ApplyTo runs.
	/// </summary>
	private void ApplyValidations()
	{
		if (sheetContext.asmk.Count == 0)
		{
			return;
		}
		if (context.ahzv == null)
		{
			context.aiae(true);
			context.ahzv.adry(worksheet);
		}
		context.ahzv.SetNoFlagParseMode();
		foreach (DataValidationRule item in sheetContext.asmk)
		{
			Validation validation = new Validation(worksheet.ciyw);
			item.ApplyTo(validation, sheetContext);
			worksheet.ciyw.cimt(validation);
		}
	}

	/// <summary>
	/// Merges equal formats and then applies them. Each format from index 1 onward is compared with
	/// every earlier one; on the first match found by bqiy, its ranges are appended to the earlier
	/// format and it is removed.
	/// </summary>
	private void ApplyConditionalFormats()
	{
		if (sheetContext.asmj.Count == 0)
		{
			return;
		}
		if (context.ahzv == null)
		{
			context.aiae(true);
			context.ahzv.adry(worksheet);
		}
		for (int i = 1; i < sheetContext.asmj.Count; i++)
		{
			iwa current = sheetContext.asmj[i];
			for (int j = 0; j < i; j++)
			{
				iwa earlier = sheetContext.asmj[j];
				if (earlier.bqiy(current))
				{
					earlier.bqiw.bzky((CellAreaList)current.bqiw);
					sheetContext.asmj.RemoveAt(i);
					// Decrementing i makes the next pass look at the entry that moved into slot i.
					// Example: with [A, B, C, D] and C matching A, C's ranges join A, the list
					// becomes [A, B, D], and D is checked next.
					i--;
					break;
				}
			}
		}
		// Each remaining format attaches itself to the worksheet through bqix with the context.
		foreach (iwa item in sheetContext.asmj)
		{
			item.bqix(context, worksheet);
		}
	}

	/// <summary>
	/// Reads a shapes element or an anchor element. The url attribute is recorded only when a table
	/// is passed in, and every child is handed to extensionReader at row 0, column 0 with that
	/// table.
	/// </summary>
	private void ReadExtensionElements(System.Collections.Hashtable attributes)
	{
		if (reader.HasAttributes())
		{
			while (reader.MoveToNextAttribute())
			{
				if (reader.GetQualifiedName() == "url" && attributes != null)
				{
					attributes["url"] = reader.ReadValueString();
				}
			}
			reader.ResetToRoot();
		}
		if (reader.IsEmptyElement())
		{
			reader.SkipElementContent();
			return;
		}
		int row = 0;
		int column = 0;
		reader.Read();
		while (DocumentHelpers.AdvanceToStart(reader))
		{
			string text = reader.GetQualifiedName();
			switch (text)
			{
			// A nested anchor is read recursively with a new table, so its url reaches its own
			// children. The table is then dropped, and later siblings in this loop get null.
			case "a":
				attributes = new System.Collections.Hashtable();
				ReadExtensionElements(attributes);
				attributes = null;
				break;
			// A "g" child is passed as "script" and takes the overload that has no attribute
			// table.
			case "g":
				extensionReader.bupx(sheetContext, "script", row, column, reader);
				break;
			case "richxml":
			case "link":
			case "localxml":
			case "objects":
			case "fontxml":
			case "macro_url":
			case "button_macro":
				extensionReader.bupx(sheetContext, text, row, column, reader, attributes);
				break;
			default:
				extensionReader.bupx(sheetContext, null, row, column, reader, attributes);
				break;
			}
		}
	}

	/// <summary>
	/// Sets every shape in the worksheet's ciys collection to move and size with cells.
	/// </summary>
	private void SetShapePlacement()
	{
		for (int i = 0; i < worksheet.ciys.Count; i++)
		{
			worksheet.ciys[i].ceif(Aspose.Cells.Drawing.PlacementType.MoveAndSize);
		}
	}

	/// <summary>
	/// Reads a container of column definitions without changing the outline level. columngroups
	/// children are single columns, conditionalformattings children are nested containers, and
	/// workbookattributes children are groups that raise the level.
	/// </summary>
	private void ReadColumns()
	{
		if (reader.IsEmptyElement())
		{
			reader.SkipElementContent();
			return;
		}
		reader.Read();
		while (DocumentHelpers.AdvanceToStart(reader))
		{
			string text = reader.GetQualifiedName().ToLower();
			if (!(text == "columngroups"))
			{
				if (!(text == "conditionalformattings"))
				{
					if (!(text == "workbookattributes"))
					{
						reader.SkipElementContent();
					}
					else
					{
						ReadColumnGroup();
					}
				}
				else
				{
					ReadColumns();
				}
			}
			else
			{
				ReadColumn();
			}
		}
	}

	/// <summary>
	/// Works like ReadColumns, but its children are read one outline level deeper. An empty element
	/// returns before the level changes, so the level stays balanced.
	/// </summary>
	private void ReadColumnGroup()
	{
		if (reader.IsEmptyElement())
		{
			reader.SkipElementContent();
			return;
		}
		outlineLevel++;
		reader.Read();
		while (DocumentHelpers.AdvanceToStart(reader))
		{
			string text = reader.GetQualifiedName().ToLower();
			if (!(text == "columngroups"))
			{
				if (!(text == "conditionalformattings"))
				{
					if (!(text == "workbookattributes"))
					{
						reader.SkipElementContent();
					}
					else
					{
						ReadColumnGroup();
					}
				}
				else
				{
					ReadColumns();
				}
			}
			else
			{
				ReadColumn();
			}
		}
		outlineLevel--;
	}

	/// <summary>
	/// Converts a width in points to pixels at context.ahzb per 72 points, truncating, and then to
	/// column width units. Example: 64.8 points with ahzb at 96 gives 64.8 × 96 / 72 = 86.4, which
	/// becomes 86 pixels.
	/// </summary>
	private double ToColumnWidth(double points)
	{
		WorksheetCollection worksheets = context.ahzc.Worksheets;
		int pixels = (int)(points * (double)context.ahzb / 72.0);
		return ColumnWidthConverter.DisplayToWidthUnits(pixels, worksheets);
	}

	/// <summary>
	/// Reads one column definition that may cover several columns. stylexf names a column style,
	/// which is looked up in lowercase. columnindex is the repeat count, url names a range format,
	/// and rowspan sets visibility.
	/// </summary>
	private void ReadColumn()
	{
		string styleName = null;
		int count = 1;
		bool visible = true;
		bool collapsed = false;
		string url = null;
		if (reader.HasAttributes())
		{
			while (reader.MoveToNextAttribute())
			{
				string name = reader.GetQualifiedName().ToLower();
				if (name == "stylexf")
				{
					styleName = reader.GetValue().ToLower();
				}
				else if (name == "columnindex")
				{
					count = reader.ReadValueInt(1);
				}
				else if (name == "url")
				{
					url = reader.ReadValueString();
				}
				else if (name == "rowspan")
				{
					string visibility = reader.GetValue();
					// "Normal" makes the column visible and the other table string makes it hidden
					// and collapsed. "Hidden" makes it hidden but not collapsed, and any other
					// value leaves it visible.
					if (visibility == "Normal")
					{
						visible = true;
					}
					else if (visibility == StringTable.xjd(-301333712))
					{
						visible = false;
						collapsed = true;
					}
					else if (visibility == "Hidden")
					{
						visible = false;
						collapsed = false;
					}
				}
			}
		}
		// The element is consumed here without ResetToRoot because none of its content is read.
		reader.SkipElementContent();
		// 64.8 points is used when there is no style name or the name is not in the context table.
		double width = 64.8;
		if (styleName != null)
		{
			ColumnStyle columnStyle = (ColumnStyle)context.ahzg[styleName];
			if (columnStyle != null)
			{
				width = columnStyle.adhv();
				if (columnStyle.adhx() != 0)
				{
					// A column style with a nonzero adhx adds the first covered column to
					// cbmq.cjae(); the following columns of the repeat are not added.
					cells.cbmq.cjae().Add(columnIndex + 1);
				}
			}
		}
		int styleIndex = 15;
		// The sheet's recorded maximum column outline level only ever grows while columns are
		// read.
		if (outlineLevel > cells.cbns())
		{
			cells.cbnb((byte)outlineLevel);
		}
		// Registers the whole columns for the url format: rows 0 through 1048575 and count columns
		// starting after the cursor. Example: with the cursor at 1 and count 2, the area covers
		// columns 2 to 3.
		RegisterRanges(url, null, 0, columnIndex + 1, 1048576, count);
		for (int i = 0; i < count; i++)
		{
			// Columns past index 16383 are not written, but the cursor still advances by the full
			// count below.
			if (columnIndex + i + 1 <= 16383)
			{
				ColumnGroup2 group = sheetContext.asmo(columnIndex + i + 1);
				styleIndex = ((group != null) ? group.awin : 15);
				// A Column object is created only when something differs from the default. That
				// means the column is hidden or grouped, its width differs from the sheet default
				// asmg by more than 0.0001, or its style is neither 15 nor the default column
				// style. A visible level-0 column of default width and style 15 writes nothing.
				if (!(visible && outlineLevel == 0 && Math.Abs(width - sheetContext.asmg) <= 0.0001 && (styleIndex == 15 || styleIndex == cells.Columns.ccvz().ccvm())))
				{
					Column column = cells.Columns[columnIndex + i + 1];
					column.Width = ToColumnWidth(width);
					column.ccvn(styleIndex);
					column.ccvl((byte)outlineLevel);
					column.IsHidden = !visible;
					column.IsCollapsed = collapsed;
				}
			}
		}
		// The cursor ends on the last covered column, so the next definition starts right after
		// it.
		columnIndex += count;
	}

	/// <summary>
	/// Reads a container of rows without changing the outline level. sheetshapes children are rows,
	/// columnsxml children are nested containers, and querytables children are groups that raise
	/// the level.
	/// </summary>
	private void ReadRows()
	{
		if (reader.IsEmptyElement())
		{
			reader.SkipElementContent();
			return;
		}
		reader.Read();
		while (DocumentHelpers.AdvanceToStart(reader))
		{
			string text = reader.GetQualifiedName().ToLower();
			if (!(text == "sheetshapes"))
			{
				if (!(text == "columnsxml"))
				{
					if (!(text == "querytables"))
					{
						reader.SkipElementContent();
					}
					else
					{
						ReadRowGroup();
					}
				}
				else
				{
					ReadRows();
				}
			}
			else
			{
				ReadRow();
			}
		}
	}

	/// <summary>
	/// Works like ReadRows, but its rows are read one outline level deeper. The level is restored
	/// after the last child.
	/// </summary>
	private void ReadRowGroup()
	{
		if (reader.IsEmptyElement())
		{
			reader.SkipElementContent();
			return;
		}
		outlineLevel++;
		reader.Read();
		while (DocumentHelpers.AdvanceToStart(reader))
		{
			string text = reader.GetQualifiedName().ToLower();
			if (!(text == "sheetshapes"))
			{
				if (!(text == "columnsxml"))
				{
					if (!(text == "querytables"))
					{
						reader.SkipElementContent();
					}
					else
					{
						ReadRowGroup();
					}
				}
				else
				{
					ReadRows();
				}
			}
			else
			{
				ReadRow();
			}
		}
		outlineLevel--;
	}

	/// <summary>
	/// Moves to the tail of the row-node chain. While the tail's depth is below limit, it calls
	/// Matches on the tail's row node with the previous entry's depth and unlinks the tail.
	/// Example: depths 9 then 6 along next and limit 7 close 6 with 9 passed, then stop because 9
	/// is not below 7.
	/// </summary>
	private void CloseRowNodes(int limit)
	{
		if (currentNode == null)
		{
			return;
		}
		while (currentNode.next != null)
		{
			currentNode = currentNode.next;
		}
		while (currentNode.row.chnu.GetDepth() < limit)
		{
			currentNode.row.chnu.GetCount();
			RowNode previous = currentNode.previous;
			if (previous == null)
			{
				// The first entry in the chain has no previous depth, so 0 is passed and the loop
				// stops with that entry still current.
				currentNode.row.chnu.Matches(0, 0, 0);
				break;
			}
			currentNode.row.chnu.Matches(0, 0, previous.row.chnu.GetDepth());
			currentNode = previous;
			currentNode.next = null;
		}
	}

	/// <summary>
	/// Reads one row, possibly repeated by a count. The row's attributes are applied, its cells are
	/// read, and the repeats are then copied or left to the per-row records.
	/// </summary>
	private void ReadRow()
	{
		// Index 1048575 is the last row the sheet holds, so a row element arriving after it is
		// skipped whole.
		if (rowIndex >= 1048575)
		{
			reader.SkipElementContent();
			return;
		}
		int count = 1;
		rowIndex++;
		// Nodes of rows before the new row are closed before anything is written to the new row.
		CloseRowNodes(rowIndex);
		// rowFormat and rowTemplate are created once per Load, because Load resets rowFormat to
		// null. After that, rowTemplate is refreshed from rowFormat for each row so values from
		// the previous row do not carry over.
		if (rowFormat == null)
		{
			rowFormat = new BorderStyles();
			rowFormat.yyk(0, cells);
			rowTemplate = new BorderStyles();
		}
		rowFormat.yyf = rowIndex;
		rowTemplate.yyk(rowFormat);
		int styleId = -1;
		ReadRowAttributes(out count, out styleId);
		bool hasData = false;
		if (reader.IsEmptyElement())
		{
			reader.SkipElementContent();
		}
		else
		{
			cellPosition = -1;
			columnIndex = -1;
			reader.Read();
			while (DocumentHelpers.AdvanceToStart(reader))
			{
				string text = reader.GetQualifiedName().ToLower();
				// cells children count toward hasData. rowsize children are read with isRowSize
				// true, so a child without a value or formula creates no cell.
				if (!(text == "cells"))
				{
					if (!(text == "rowsize"))
					{
						reader.SkipElementContent();
					}
					else
					{
						ReadCell(count, styleId, true);
					}
				}
				else
				{
					hasData |= ReadCell(count, styleId, false);
				}
			}
		}
		if (count <= 1)
		{
			return;
		}
		// Repeated rows are copied from the first one when there are fewer than 10 repeats or the
		// row held values. Longer runs of value-less rows are not copied.
		if (count < 10 || hasData)
		{
			for (int i = 1; i < count; i++)
			{
				cells.CopyRow(cells, rowIndex, rowIndex + i);
			}
		}
		// The cursor ends on the last repeated row. Example: with rowIndex 4 and count 3, rows 5
		// and 6 are copied and rowIndex becomes 6.
		rowIndex += count - 1;
	}

	/// <summary>
	/// Reads the row's attributes, returns its repeat count and the style id from the sheet's row
	/// ranges, and writes a row record for each covered row when the row differs from the default.
	/// </summary>
	[BoolFlag(true)]
	private void ReadRowAttributes(out int count, out int styleId)
	{
		styleId = -1;
		count = 1;
		bool visible = true;
		bool collapsed = false;
		string styleName = null;
		if (reader.HasAttributes())
		{
			while (reader.MoveToNextAttribute())
			{
				string name = reader.GetQualifiedName().ToLower();
				if (name == "stylexf")
				{
					styleName = reader.ReadValueString();
				}
				else if (name == "count")
				{
					count = reader.ReadValueInt(1);
				}
				else if (name == "rowspan")
				{
					string visibility = reader.GetValue();
					if (visibility == "Normal")
					{
						visible = true;
					}
					else if (visibility == StringTable.xjd(-301333712))
					{
						visible = false;
						collapsed = true;
					}
					else if (visibility == "Hidden")
					{
						visible = false;
						collapsed = false;
					}
				}
			}
			reader.ResetToRoot();
		}
		// Height defaults to the sheet's default row height. A row format named by stylexf
		// replaces the height and the custom-height flag.
		int height = sheetContext.asmb.Cells.cbnc();
		bool customHeight = true;
		if (!string.IsNullOrEmpty(styleName))
		{
			RowFormat format = (RowFormat)context.ahze[styleName];
			if (format != null)
			{
				height = format.uhb();
				customHeight = format.uhc();
				if (format.uhd() != 0)
				{
					// A row format with a nonzero uhd adds only the first row of the block to
					// cbmq.cjad().
					cells.cbmq.cjad().Add(rowIndex);
				}
			}
		}
		// styleId stays -1 unless the sheet's range entry for this row names a style that the
		// context table maps to an id.
		RangeInfo2 rangeInfo = sheetContext.asmp(rowIndex);
		if (rangeInfo != null && rangeInfo.cawx != null)
		{
			object value = context.ahzd[rangeInfo.cawx];
			if (value != null)
			{
				styleId = (int)value;
			}
		}
		if (outlineLevel > cells.cbnt())
		{
			cells.cbna((byte)outlineLevel);
		}
		// Records are written when the count is at most 1204 or the block ends before row 65535.
		// Example: 2000 rows starting at row 70000 fail both tests, and no row record is written.
		if (count <= 1204 || rowTemplate.yyf + count < 65535)
		{
			// Only rows that are grouped, hidden, styled, or more than one unit away from the
			// default height get a record.
			if (outlineLevel != 0 || Math.Abs(height - cells.cbnc()) > 1 || styleId != -1 || !visible)
			{
				if (styleId != -1)
				{
					rowTemplate.yyi = styleId;
					rowTemplate.yyn(true);
				}
				rowTemplate.yyj = (short)height;
				rowTemplate.yym(customHeight);
				rowTemplate.yyl(!visible);
				rowTemplate.yyk(collapsed);
				if (outlineLevel != 0)
				{
					rowTemplate.yyk((byte)outlineLevel);
				}
				// Each row of a block gets its own node. rowIndex and both yyf fields are stepped
				// per row and then restored to the first row, because ReadRow still needs rowIndex
				// at the start of the block.
				if (count > 1)
				{
					int firstRow = rowIndex;
					for (int i = 0; i < count; i++)
					{
						rowTemplate.yyf = rowIndex;
						rowFormat.yyf = rowIndex;
						// A false result means the row already had a node, so the template is
						// written onto it. A true result means CreateRowNode already inserted
						// rowTemplate as the new row's record.
						if (!EnsureRowNode(1))
						{
							rowNode.SetKey(rowTemplate, 30);
						}
						rowIndex++;
					}
					rowIndex = firstRow;
					rowTemplate.yyf = firstRow;
					rowFormat.yyf = firstRow;
				}
				else if (!EnsureRowNode(256))
				{
					rowNode.SetKey(rowTemplate, 30);
				}
			}
		}
	}

	/// <summary>
	/// Makes rowNode and currentRow refer to row rowFormat.yyf. It returns false when that row
	/// already had a node and true when a new node was created and linked into the chain in depth
	/// order. count is passed only to CreateRowNode.
	/// </summary>
	private bool EnsureRowNode(int count)
	{
		if (rowNode != null && rowNode.GetDepth() == rowFormat.yyf)
		{
			rowNode.GetCount();
			return false;
		}
		if (currentNode == null)
		{
			currentNode = CreateRowNode(count);
			return true;
		}
		if (currentNode.row.chnu.GetDepth() == rowFormat.yyf)
		{
			currentRow = currentNode.row;
			rowNode = currentRow.chnu;
			rowNode.GetCount();
			return false;
		}
		// A depth below the target means the row lies in the previous direction. The walk stops at
		// a matching node or inserts the new node after the first entry whose depth is larger.
		if (currentNode.row.chnu.GetDepth() < rowFormat.yyf)
		{
			while (currentNode.previous != null)
			{
				currentNode = currentNode.previous;
				if (currentNode.row.chnu.GetDepth() == rowFormat.yyf)
				{
					currentRow = currentNode.row;
					rowNode = currentRow.chnu;
					rowNode.GetCount();
					return false;
				}
				if (currentNode.row.chnu.GetDepth() > rowFormat.yyf)
				{
					RowNode node = CreateRowNode(count);
					node.next = currentNode.next;
					node.previous = currentNode;
					currentNode.next.previous = node;
					currentNode.next = node;
					currentNode = node;
					return true;
				}
			}
			// The walk reached the head without finding a place, so the new node becomes the new
			// head.
			currentNode.previous = CreateRowNode(count);
			currentNode.previous.next = currentNode;
			currentNode = currentNode.previous;
			return true;
		}
		// The target lies in the next direction. The walk inserts the new node before the first
		// entry whose depth is smaller, or appends it at the tail.
		while (currentNode.next != null)
		{
			currentNode = currentNode.next;
			if (currentNode.row.chnu.GetDepth() == rowFormat.yyf)
			{
				currentRow = currentNode.row;
				rowNode = currentRow.chnu;
				rowNode.GetCount();
				return false;
			}
			if (currentNode.row.chnu.GetDepth() < rowFormat.yyf)
			{
				RowNode node2 = CreateRowNode(count);
				node2.next = currentNode;
				node2.previous = currentNode.previous;
				currentNode.previous.next = node2;
				currentNode.previous = node2;
				currentNode = node2;
				return true;
			}
		}
		currentNode.next = CreateRowNode(count);
		currentNode.next.previous = currentNode;
		currentNode = currentNode.next;
		return true;
	}

	/// <summary>
	/// Finds or inserts row rowFormat.yyf in the cell collection and wraps its node in a new Row.
	/// When the row is missing, onh returns a negative value and ong inserts at -value-1. The
	/// template is used when the row is rowIndex itself, and rowFormat otherwise.
	/// </summary>
	private RowNode CreateRowNode(int count)
	{
		rowPosition = cellCollection.onh(rowFormat.yyf, rowPosition);
		if (rowPosition < 0)
		{
			rowPosition = cellCollection.ong(-rowPosition - 1, rowFormat.yyf == rowIndex ? rowTemplate : rowFormat, count);
		}
		rowNode = cellCollection.ong(rowPosition, true);
		currentRow = new Row(cells, rows, rowNode, false);
		return new RowNode
		{
			row = currentRow
		};
	}

	/// <summary>
	/// Adds the area of rowCount rows by columnCount columns at the given start to the named range
	/// format and to the named validation. A name that is empty or not in the context table is
	/// ignored. Example: start (2, 3) with 1 row and 2 columns adds the area rows 2–2, columns 3–4.
	/// </summary>
	private void RegisterRanges(string shape, string validation, int startRow, int startColumn, int rowCount, int columnCount)
	{
		if (!string.IsNullOrEmpty(shape) && context.ahzz[shape] is iwa format)
		{
			// The first area added to a format or rule also lists it for this sheet, so the Apply
			// methods see each one once.
			if (format.bqiw.bzle() == 0)
			{
				sheetContext.asmj.Add(format);
			}
			CellArea ca = CellArea.CreateCellArea(startRow, startColumn, startRow + rowCount - 1, startColumn + columnCount - 1);
			format.bqiw.bzlb(ca);
		}
		if (string.IsNullOrEmpty(validation) || !(context.aiaa[validation] is DataValidationRule rule))
		{
			return;
		}
		if (rule.ExtraData.bzle() == 0)
		{
			sheetContext.asmk.Add(rule);
		}
		CellArea ca2 = CellArea.CreateCellArea(startRow, startColumn, startRow + rowCount - 1, startColumn + columnCount - 1);
		rule.ExtraData.bzlb(ca2);
	}

	/// <summary>
	/// Reads one cell element that may repeat across columns. It stores a style-only blank, or a
	/// value or formula record, then applies merge, ranges and child content, and copies the cell
	/// to the repeated columns. It returns true when the element carried a value type or a formula.
	/// </summary>
	private bool ReadCell(int rowCount, int rowStyleId, bool isRowSize)
	{
		int repeatCount = 1;
		string styleName = null;
		string valueType = null;
		string valueText = null;
		string formula = null;
		string validationName = null;
		int rowSpan = 1;
		int columnSpan = 1;
		int arrayRows = -1;
		int arrayColumns = -1;
		// The cursor moves to this cell's column before anything else happens. Repeats are added
		// at the end.
		columnIndex++;
		if (reader.HasAttributes())
		{
			while (reader.MoveToNextAttribute())
			{
				// Attribute names are lowercased before the switch. The repeat count, style name,
				// value type, value text, formula, validation name and array dimensions all come
				// from here.
				string name = reader.GetQualifiedName().ToLower();
				switch (name)
				{
				case "calculatedvaluexmlrepresent":
					validationName = reader.ReadValueString();
					break;
				case "namedoffsaveformulastring":
					repeatCount = reader.ReadValueInt(1);
					break;
				case "styleindex":
				{
					string value = reader.ReadValueString();
					if (!string.IsNullOrEmpty(value))
					{
						styleName = value;
					}
					break;
				}
				case "valuexmlrepresent":
					valueType = reader.GetValue();
					break;
				case "typexmlrepresent":
				case "dataformat":
				case "INumber":
				case "ColorContainer":
					valueText = reader.GetValue();
					break;
				case "cellmergeexactcolumnsettargetcolumncount":
					arrayColumns = reader.ReadValueInt(1);
					break;
				case "cellmergeexactrowsettargetrowcount":
					arrayRows = reader.ReadValueInt(1);
					break;
				case "HorizontalAlignment":
					columnSpan = reader.ReadValueInt(1);
					break;
				case "VerticalAlignment":
					rowSpan = reader.ReadValueInt(1);
					break;
				case "fontindex":
					formula = reader.GetValue();
					break;
				}
			}
			reader.ResetToRoot();
		}
		bool hasValue = false;
		Cell cell = null;
		// Without a value type or formula, the cell carries only a style. A rowsize cell of this
		// kind creates nothing.
		if (string.IsNullOrEmpty(valueType) && string.IsNullOrEmpty(formula))
		{
			if (!isRowSize)
			{
				int styleIndex = context.aiaf(styleName);
				bool needsCell = false;
				bool[] array = null;
				// A blank cell is stored only when its style would differ from what it inherits.
				// With no style name it is stored only when the row has a style. When the row has
				// a style, the two ids are compared. Otherwise the style is compared with the
				// column style from asmm.
				if (repeatCount > 1)
				{
					if (styleName == null)
					{
						if (rowStyleId > -1)
						{
							needsCell = true;
						}
					}
					else if (rowStyleId > -1)
					{
						if (rowStyleId != styleIndex)
						{
							needsCell = true;
						}
					}
					else
					{
						// array marks which repeated columns need a cell; null means all of them
						// do. Example: with 3 repeats where only the middle column's style
						// differs, array becomes [false, true, false].
						for (int i = 0; i < repeatCount; i++)
						{
							if (sheetContext.asmm(columnIndex + i) != styleIndex)
							{
								if (needsCell)
								{
									array?.SetValue((object)true, i);
								}
								else
								{
									needsCell = true;
									if (i > 0)
									{
										array = new bool[repeatCount];
										for (int j = 0; j < i; j++)
										{
											array[j] = false;
										}
										array[i] = true;
									}
								}
							}
							else if (needsCell)
							{
								if (array == null)
								{
									array = new bool[repeatCount];
									for (int k = 0; k < i; k++)
									{
										array[k] = true;
									}
								}
								array[i] = false;
							}
						}
					}
				}
				else if (styleName == null)
				{
					if (rowStyleId > -1)
					{
						needsCell = true;
					}
				}
				else if (rowStyleId > -1)
				{
					if (rowStyleId != styleIndex)
					{
						needsCell = true;
					}
				}
				else if (sheetContext.asmm(columnIndex) != styleIndex)
				{
					needsCell = true;
				}
				if (needsCell)
				{
					scratchRecord.bwag(columnIndex);
					scratchRecord.bwac = styleIndex;
					// With one row, a single column is stored directly. For a repeat, only the
					// columns flagged in array are stored. cell refers to the first column only
					// when that column was stored.
					if (rowCount == 1)
					{
						EnsureRowNode(repeatCount);
						if (repeatCount == 1)
						{
							cellPosition = rowNode.onh(columnIndex, cellPosition);
							if (cellPosition < 0)
							{
								scratchRecord.bwab = (short)columnIndex;
								cellPosition = rowNode.AppendValue(-cellPosition - 1, scratchRecord);
							}
							else
							{
								rowNode.SetLink(cellPosition, styleIndex);
							}
							cell = new Cell(currentRow, cellPosition);
						}
						else
						{
							for (int l = 0; l < repeatCount; l++)
							{
								if (array == null || array[l])
								{
									cellPosition = rowNode.onh(columnIndex + l, cellPosition);
									if (cellPosition < 0)
									{
										scratchRecord.bwab = (short)(columnIndex + l);
										cellPosition = rowNode.AppendValue(-cellPosition - 1, scratchRecord);
									}
									else
									{
										rowNode.SetLink(cellPosition, styleIndex);
									}
									if (l == 0)
									{
										cell = new Cell(currentRow, cellPosition);
									}
								}
							}
						}
					}
					else if (rowCount < 1024)
					{
						for (int m = 0; m < rowCount; m++)
						{
							EnsureRowNode(repeatCount);
							cellPosition = -1;
							for (int n = 0; n < repeatCount; n++)
							{
								if (array == null || array[n])
								{
									cellPosition = rowNode.onh(columnIndex + n, cellPosition);
									if (cellPosition < 0)
									{
										scratchRecord.bwab = (short)(columnIndex + n);
										cellPosition = rowNode.AppendValue(-cellPosition - 1, scratchRecord);
									}
									else
									{
										rowNode.SetLink(cellPosition, styleIndex);
									}
									if (n == 0 && m == 0)
									{
										cell = new Cell(currentRow, cellPosition);
									}
								}
							}
							rowFormat.yyf++;
						}
						rowFormat.yyf = rowIndex;
						cell?.sne();
					}
					// maxColumn covers the last repeated column even when array left some columns
					// without cells.
					if (columnIndex + repeatCount - 1 > maxColumn)
					{
						maxColumn = columnIndex + repeatCount - 1;
					}
					if (cell != null)
					{
						currentRecord = cell.cbju;
					}
				}
			}
		}
		else
		{
			// A value or formula is present. The style comes from the style name, or from the
			// column default asmn when there is none.
			hasValue = true;
			int styleIndex = 15;
			styleIndex = ((styleName == null) ? ((int)sheetContext.asmn(columnIndex)) : context.aiaf(styleName));
			EnsureRowNode(repeatCount);
			cellPosition = rowNode.onh(columnIndex, cellPosition);
			// When the cell already exists, its record is read into scratchRecord so the new value
			// and style are written over it. Otherwise scratchRecord starts empty at this column.
			if (cellPosition > -1)
			{
				currentRecord = rowNode.ReadValueAt(cellPosition, scratchRecord, 7);
			}
			else
			{
				scratchRecord.bwag(columnIndex);
				currentRecord = scratchRecord;
			}
			currentRecord.bwac = styleIndex;
			if (columnIndex + repeatCount - 1 > maxColumn)
			{
				maxColumn = columnIndex + repeatCount - 1;
			}
			if (formula != null)
			{
				FormulaParser3 parser;
				if (formula.StartsWith("CalculatedValueXmlRepresent://"))
				{
					if (context.ahzw == null)
					{
						context.aiae(false);
						context.ahzw.adry(worksheet);
						context.ahzw.SetRowParseMode();
					}
					parser = context.ahzw;
					formula = formula.Substring(6);
				}
				else
				{
					if (context.ahzv == null)
					{
						context.aiae(true);
						context.ahzv.adry(worksheet);
						context.ahzv.SetRowParseMode();
					}
					parser = context.ahzv;
					if (formula.StartsWith("http://"))
					{
						formula = formula.Substring(5);
					}
					else if (formula.StartsWith("HTTP://"))
					{
						formula = formula.Substring(3);
					}
				}
				// The parser is given the cell's row and column before parsing.
				parser.adrq = rowIndex;
				parser.adrr = currentRecord.bwab;
				byte[] formulaData;
				// Array mode is switched on only for the parse and switched off again, so the
				// shared parser does not stay in array mode for later cells.
				if (arrayRows != -1 && arrayColumns != -1)
				{
					parser.IsArrayResult = true;
					formulaData = parser.ParseFormulaToBytes(formula);
					parser.IsArrayResult = false;
				}
				else
				{
					formulaData = parser.ParseFormulaToBytes(formula);
				}
				// When parsing yields no bytes, no formula cell is made and the record is stored
				// by the generic step after the value handling.
				if (formulaData != null)
				{
					if (cellPosition < 0)
					{
						NumberCodec2.SetLongValue((long)cells.cbmg.befb, currentRecord);
						cellPosition = rowNode.AppendValue(-cellPosition - 1, currentRecord);
					}
					else
					{
						rowNode.SetLink(cellPosition, styleIndex);
					}
					cell = new Cell(currentRow, cellPosition);
					currentRecord = cell.cbju;
					// An array formula covers arrayRows by arrayColumns from this cell. Example: 2
					// rows and 3 columns at row 4, column 1 give rows 4–5 and columns 1–3.
					if (arrayRows > 0 && arrayColumns > 0)
					{
						parser.IsArrayResult = true;
						cell.cbjy(formulaData, CellArea.CreateCellArea(currentRow.Index, currentRecord.bwab, currentRow.Index + arrayRows - 1, currentRecord.bwab + arrayColumns - 1), parser, null, -1, -1);
						parser.IsArrayResult = false;
					}
					else
					{
						// A single-cell formula is stored directly on the row node. When the
						// parser reported a structured reference, the formula cell is marked
						// through avdm(true).
						FormulaCell formulaCell = Cell.cbjy(cells, rowNode, cellPosition, currentRecord, formulaData);
						if (parser.IsStructuredRef)
						{
							formulaCell.avdm(true);
						}
					}
				}
			}
			if (valueType != null)
			{
				if (valueType == "boolean")
				{
					// The lowercased text is compared with one table string. A match stores boxed
					// true, and anything else stores boxed false.
					iwz.bqrx(currentRecord, ValueKind5.Boolean, valueText.ToLower() == StringTable.xjd(-301353507) ? WorkbookConstants.BoxedTrue : WorkbookConstants.BoxedFalse);
				}
				else if (valueType == StringTable.xjd(-301425420))
				{
					try
					{
						// The text is parsed as a date and converted to a serial using the
						// workbook's 1904 setting. A negative serial is stored as the original
						// text, not as a number.
						double serial = OleDateConverter.ToSerialDays(DateTimeHelper.ParseDateTimeText(valueText), worksheet.cizr().Settings.Date1904);
						if (serial < 0.0)
						{
							iwz.bqrx(currentRecord, valueText, itemCollection);
						}
						else
						{
							iwz.bqrx(currentRecord, ValueKind5.Numeric, (object)serial);
							StyleTable styleTable = worksheet.cixw.cjfi();
							Style style = styleTable.yan(styleIndex);
							// When the cell's style has no date format, a copy of the style with
							// built-in number format 14 replaces it, so the serial is shown as a
							// date.
							if (!style.IsDateTime)
							{
								Style dateStyle = new Style(worksheet.cixw);
								dateStyle.chyq(style, null);
								dateStyle.Custom = null;
								dateStyle.Number = 14;
								currentRecord.bwac = styleTable.yan(dateStyle);
							}
						}
					}
					catch
					{
						// When the text cannot be parsed, the failure is logged only when logging
						// is on, and the record keeps whatever value it already had.
						if (ExceptionFormatter.ShouldLog())
						{
							ExceptionFormatter.LogMessage(StringTable.xjd(-301334445) + valueText);
						}
					}
				}
				else if (valueType == StringTable.xjd(-301406203))
				{
					try
					{
						// An elapsed-time value is stored as a number. A style without a date
						// format is replaced by a copy that uses built-in format 20.
						iwz.bqrx(currentRecord, ValueKind5.Numeric, (object)ConversionHelper.ParseElapsedTime(valueText));
						StyleTable styleTable2 = worksheet.cixw.cjfi();
						Style style2 = styleTable2.yan(styleIndex);
						if (!style2.IsDateTime)
						{
							Style timeStyle = new Style(worksheet.cixw);
							timeStyle.chyq(style2, null);
							timeStyle.Custom = null;
							timeStyle.Number = 20;
							currentRecord.bwac = styleTable2.yan(timeStyle);
						}
					}
					catch
					{
						if (ExceptionFormatter.ShouldLog())
						{
							ExceptionFormatter.LogMessage(StringTable.xjd(-301334093) + valueText);
						}
					}
				}
				else if (valueType == "dateTime" || valueType == "error" || valueType == "float")
				{
					try
					{
						// These three types are parsed as invariant-culture doubles, and a parse
						// failure leaves the record without a new value and logs nothing.
						iwz.bqrx(currentRecord, ValueKind5.Numeric, (object)ConversionHelper.ParseDoubleInvariant(valueText));
					}
					catch
					{
					}
				}
				else if (valueType == "string")
				{
					if (valueText != null)
					{
						// Text that ErrorValue.agsl recognises as an error literal is stored as an
						// error value; any other text is stored as a string.
						ErrorValue errorValue = ErrorValue.agsl(valueText);
						if (errorValue != null)
						{
							iwz.bqrx(currentRecord, ValueKind5.Error, ValueConverter.ByteToObject(errorValue.agso()));
						}
						else
						{
							iwz.bqrx(currentRecord, valueText, itemCollection);
						}
					}
				}
			}
			// When no formula cell was created, the record is inserted for a new column or written
			// back over the existing one.
			if (cell == null)
			{
				if (cellPosition < 0)
				{
					cellPosition = rowNode.AppendValue(-cellPosition - 1, currentRecord);
				}
				else
				{
					rowNode.WriteValueAt(cellPosition, currentRecord, 6);
				}
				cell = new Cell(currentRow, cellPosition);
			}
		}
		bool merged = false;
		// A span above 1 merges rowSpan by columnSpan cells starting at the cursor. Repeated
		// copies are then suppressed, and the ranges below still use rowCount and columnSpan.
		if (columnSpan > 1 || rowSpan > 1)
		{
			merged = true;
			cells.Merge(rowIndex, columnIndex, rowSpan, columnSpan);
			if (cell != null)
			{
				cell.sne();
				// When the merged cell's style is neither -1 nor 15 and has borders, every other
				// cell of the area gets a record with the same style. Cells that already exist
				// only have their style link updated.
				if (currentRecord.bwac != -1 && currentRecord.bwac != 15 && cell.cbkn().HasBorders)
				{
					CellRecord4 record = new CellRecord4();
					record.bwac = currentRecord.bwac;
					for (int r = 0; r < rowSpan; r++)
					{
						EnsureRowNode(columnSpan);
						for (int k = 0; k < columnSpan; k++)
						{
							if (r != 0 || k != 0)
							{
								record.bwab = (short)(columnIndex + k);
								cellPosition = rowNode.onh(columnIndex + k, cellPosition);
								if (cellPosition < 0)
								{
									cellPosition = rowNode.AppendValue(-cellPosition - 1, record);
								}
								else
								{
									rowNode.SetLink(cellPosition, record.bwac);
								}
								if (record.bwab > maxColumn)
								{
									maxColumn = record.bwab;
								}
							}
						}
						// yyf is stepped so EnsureRowNode reaches each row of the merged area, and
						// it is reset to rowIndex afterwards.
						rowFormat.yyf++;
					}
					rowFormat.yyf = rowIndex;
					cell.sne();
				}
			}
		}
		RegisterRanges(styleName, validationName, rowIndex, columnIndex, rowCount, columnSpan);
		// An empty element has no text, links or comments. The cursor moves to the last repeated
		// column before returning.
		if (reader.IsEmptyElement())
		{
			reader.SkipElementContent();
			columnIndex += repeatCount - 1;
			return hasValue;
		}
		currentHyperlink = null;
		System.Collections.ArrayList richStrings = new System.Collections.ArrayList();
		int paragraphIndex = 0;
		reader.Read();
		while (DocumentHelpers.AdvanceToStart(reader))
		{
			string name = reader.GetQualifiedName().ToLower();
			switch (name)
			{
			case "style":
				reader.SetTextMode(ReaderFlag.PreserveSpace);
				// A style child is a formatted text run. Its whitespace is preserved while
				// reading, and the reader is returned to normal text handling afterwards.
				ReadFormattedText(richStrings, null, cell, rowSpan, columnSpan, !string.IsNullOrEmpty(styleName));
				reader.SetTextMode(ReaderFlag.None);
				if (reader.GetNodeType() == NodeKind2.Text)
				{
					reader.SkipElementContent();
				}
				break;
			case "g":
				extensionReader.bupx(sheetContext, "script", rowIndex, columnIndex, reader);
				break;
			case "richxml":
			case "localxml":
			case "button_macro":
			case "macro_url":
			case "link":
			case "objects":
				extensionReader.bupx(sheetContext, name, rowIndex, columnIndex, reader, null);
				break;
			case "merge":
				extensionReader.bupx(sheetContext, null, rowIndex, columnIndex, reader, null);
				break;
			case "p":
				// Paragraphs become text only for string cells or cells without a type.
				// paragraphIndex increases for each paragraph, so every paragraph after the first
				// starts on a new line.
				if (valueType == null || valueType == "string")
				{
					reader.SetTextMode(ReaderFlag.PreserveSpace);
					ReadRichText(cell, richStrings, rowCount, repeatCount, !string.IsNullOrEmpty(styleName), paragraphIndex++);
					reader.SetTextMode(ReaderFlag.None);
					if (reader.GetNodeType() == NodeKind2.Text)
					{
						reader.SkipElementContent();
					}
				}
				else if (cell != null && cell.cbkc())
				{
					// For a formula cell, a paragraph whose inner XML equals one table string sets
					// the cached result to the error made from byte 29.
					if (reader.ReadInnerXml() == StringTable.xjd(-301374459))
					{
						FormulaCell formulaCell2 = (FormulaCell)cell.cbju.bwae;
						formulaCell2.avcz = ValueKind5.Error;
						formulaCell2.avda = ValueConverter.ByteToObject((byte)29);
					}
				}
				else
				{
					reader.SkipElementContent();
				}
				break;
			case "eventXlrep":
			{
				// A comment is added at this cell and its shape is filled from the element's
				// content.
				int commentIndex = worksheet.ciym.Add(rowIndex, columnIndex);
				textFormatter.awfd((Aspose.Cells.Drawing.Shape)worksheet.ciym[commentIndex].CommentShape, reader);
				break;
			}
			case "a":
			{
				System.Collections.Hashtable attributes = new System.Collections.Hashtable();
				ReadExtensionElements(attributes);
				attributes = null;
				break;
			}
			case "createwaterfallpr":
				ReadDataSource(rowIndex, columnIndex);
				break;
			default:
				if (name == StringTable.xjd(-301288942))
				{
					extensionReader.bupx(sheetContext, name, rowIndex, columnIndex, reader, null);
				}
				else
				{
					reader.SkipElementContent();
				}
				break;
			}
		}
		// Collected text runs need a cell. One is created from an empty record when only style or
		// nothing had been stored so far.
		if (richStrings.Count != 0)
		{
			if (cell == null)
			{
				EnsureRowNode(repeatCount);
				cellPosition = rowNode.onh(columnIndex, cellPosition);
				scratchRecord.bwag(columnIndex);
				if (cellPosition < 0)
				{
					cellPosition = rowNode.AppendValue(-cellPosition - 1, scratchRecord);
				}
				cell = new Cell(currentRow, cellPosition);
				currentRecord = cell.cbju;
			}
			ApplyRichText(cell, richStrings);
		}
		else if (valueType == "string" && valueText == null)
		{
			if (cell.cbkc())
			{
				FormulaCell formulaCell3 = (FormulaCell)cell.cbju.bwae;
				if (formulaCell3.avcz == ValueKind5.Null)
				{
					formulaCell3.avcz = ValueKind5.String;
					formulaCell3.avda = string.Empty;
				}
			}
			else if (cell.cbju.bwad == 0)
			{
				cell.cbka(ValueKind5.String, string.Empty);
			}
		}
		// Each repeated column of an unmerged cell becomes a copy of the first. Example: 3 repeats
		// at column 2 copy column 2 into columns 3 and 4.
		if (cell != null && repeatCount > 1 && !merged)
		{
			Cell source = cell;
			for (int i = 1; i < repeatCount; i++)
			{
				cell = currentRow.chnw(columnIndex + i, false, false);
				cell.Copy(source);
			}
		}
		// The cursor ends on the last repeated column, so the next cell starts after the repeats.
		columnIndex += repeatCount - 1;
		return hasValue;
	}

	/// <summary>
	/// Adds a descriptor for a data source anchored at one cell. The row and column counts extend
	/// its area. Example: row 5, column 2, rowcount 3 and columncount 4 give rows 5–7 and columns
	/// 2–5.
	/// </summary>
	private void ReadDataSource(int row, int column)
	{
		CellRangeDescriptor item = new CellRangeDescriptor();
		// The descriptor is listed before its attributes are read. A counts value of 0 makes the
		// end one before the start.
		dataSources.Add(item);
		item.bpyc = default(CellArea);
		item.bpyc.StartRow = (item.bpyc.EndRow = row);
		item.bpyc.StartColumn = (item.bpyc.EndColumn = column);
		if (reader.HasAttributes())
		{
			while (reader.MoveToNextAttribute())
			{
				string text = reader.GetQualifiedName();
				if (text == StringTable.xjd(-301357850))
				{
					item.bpyb = reader.ReadValueString();
				}
				else if (text == "columncount")
				{
					item.bpyc.EndColumn = reader.ReadValueInt(0) + column - 1;
				}
				else if (text == "rowcount")
				{
					item.bpyc.EndRow = reader.ReadValueInt(0) + row - 1;
				}
				else if (text == "url")
				{
					item.bpyd = reader.ReadValueString();
				}
			}
			reader.ResetToRoot();
		}
		reader.SkipElementContent();
	}

	/// <summary>
	/// Turns a stored formula into A1 form: bracketed references become plain ones, ';' becomes ','
	/// and a "$$" name prefix is dropped. Text inside double quotes is copied as it is. Example:
	/// "=SUM([.A1:.B2];1)" gives "=SUM(A1:B2,1)".
	/// </summary>
	internal static string ConvertFormula(string fml, string sheetName)
	{
		// Text with this prefix is returned with its first 6 characters removed and without any
		// other rewriting.
		if (fml.StartsWith("OfficeOpenXmlFormulaRepresent://"))
		{
			return fml.Substring(6);
		}
		// These two character pairs are replaced with #REF! before scanning.
		fml = fml.Replace("\uF112\uF00A", "#REF!");
		fml = fml.Replace("\uF112\uF014", "#REF!");
		System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
		int num = 0;
		// Each of these prefixes sets the position where the scan starts, so the characters before
		// it are not copied.
		if (fml.StartsWith("ODFormulaRepresent://"))
		{
			num = 5;
		}
		else if (fml.StartsWith("OOXMLFormulaRepresent://"))
		{
			num = 3;
		}
		// Nothing after the start position gives null, not "=".
		if (fml.Length <= num)
		{
			return null;
		}
		if (fml[num] != '=')
		{
			stringBuilder.Append('=');
		}
		for (; num < fml.Length; num++)
		{
			char c = fml[num];
			switch (c)
			{
			// A "$$" pair produces nothing, while a single '$' is copied.
			case '$':
				if (num + 1 < fml.Length && fml[num + 1] == '$')
				{
					num++;
				}
				else
				{
					stringBuilder.Append('$');
				}
				break;
			case ';':
				stringBuilder.Append(',');
				break;
			case '[':
			{
				// When no closing bracket is found outside quotes, the '[' is copied as it is and
				// scanning continues with the next character.
				int end = IndexOfUnquoted(']', fml, num + 1);
				if (end == -1)
				{
					stringBuilder.Append(c);
					break;
				}
				string text = fml.Substring(num + 1, end - (num + 1));
				if (text.IndexOf("\uF016") != -1)
				{
					stringBuilder.Append("#REF!");
				}
				else
				{
					// Inner text with an unquoted colon is written as a range, and otherwise as a
					// single cell reference. Example: ".A1:.B2" gives "A1:B2".
					int colon = IndexOfUnquoted(':', text, 0);
					if (colon == -1)
					{
						AppendCellReference(stringBuilder, text);
					}
					else
					{
						string startRange = text.Substring(0, colon);
						string endRange = text.Substring(colon + 1);
						AppendRangeReference(stringBuilder, sheetName, startRange, endRange);
					}
				}
				// The index jumps to the closing bracket, and the loop's increment moves past it.
				num = end;
				break;
			}
			case '"':
				stringBuilder.Append(c);
				// Quoted text is copied up to and including the closing quote, so ';', '$' and '['
				// inside string literals are not rewritten.
				for (num++; num < fml.Length; num++)
				{
					c = fml[num];
					stringBuilder.Append(c);
					if (c == '"')
					{
						break;
					}
				}
				break;
			default:
				stringBuilder.Append(c);
				break;
			}
		}
		return stringBuilder.ToString();
	}

	/// <summary>
	/// Splits at the first separator outside quotes into at most two parts, and returns the whole
	/// string when there is none. Example: "'a.b'.C1" split on '.' gives "'a.b'" and "C1".
	/// </summary>
	private static string[] SplitUnquoted(char separator, string source)
	{
		int num = IndexOfUnquoted(separator, source, 0);
		if (num == -1)
		{
			return new string[1] { source };
		}
		if (num == 0)
		{
			return new string[2]
			{
				string.Empty,
				source.Substring(1, source.Length - 1)
			};
		}
		return new string[2]
		{
			source.Substring(0, num),
			source.Substring(num + 1, source.Length - (num + 1))
		};
	}

	/// <summary>
	/// Returns the first index at or after index where separator appears outside single or double
	/// quotes, or -1. An unclosed quote consumes the rest of the string.
	/// </summary>
	internal static int IndexOfUnquoted(char separator, string source, int index)
	{
		for (; index < source.Length; index++)
		{
			char c = source[index];
			switch (c)
			{
			case '\'':
				for (index++; index < source.Length; index++)
				{
					c = source[index];
					if (c == '\'')
					{
						break;
					}
				}
				break;
			case '"':
				for (index++; index < source.Length; index++)
				{
					c = source[index];
					if (c == '"')
					{
						break;
					}
				}
				break;
			default:
				if (c == separator)
				{
					return index;
				}
				break;
			}
		}
		return -1;
	}

	/// <summary>
	/// Writes a range as an optional sheet prefix and "!" followed by start:end cells. A leading
	/// '$' and surrounding quotes are removed from sheet names, and the prefix is quoted when
	/// either name looks like a reference.
	/// </summary>
	private static void AppendRangeReference(System.Text.StringBuilder sb, string baseSheetName, string startRange, string endRange)
	{
		string startSheet = null;
		string endSheet = null;
		string[] array = SplitUnquoted('.', startRange);
		startSheet = ((array.Length != 1) ? ((array[0] != string.Empty) ? array[0] : null) : null);
		bool needsQuotes = false;
		if (startSheet != null)
		{
			if (startSheet[0] == '$')
			{
				startSheet = startSheet.Substring(1);
			}
			if (startSheet[0] == '\'')
			{
				startSheet = startSheet.Substring(1, startSheet.Length - 2);
			}
			needsQuotes = SheetHelpers.LooksLikeReference(startSheet, true);
		}
		string startCell = ((array.Length != 1) ? array[1] : startRange);
		// The end part is split with string.Split on '.', and only its first two pieces are used.
		array = endRange.Split('.');
		endSheet = ((array.Length != 1) ? ((array[0] != string.Empty) ? array[0] : null) : null);
		if (endSheet != null)
		{
			if (endSheet[0] == '$')
			{
				endSheet = endSheet.Substring(1);
			}
			if (endSheet[0] == '\'')
			{
				endSheet = endSheet.Substring(1, endSheet.Length - 2);
			}
			if (!needsQuotes)
			{
				needsQuotes = SheetHelpers.LooksLikeReference(endSheet, true);
			}
		}
		string endCell = ((array.Length != 1) ? array[1] : endRange);
		if (startSheet != null || endSheet != null)
		{
			if (needsQuotes)
			{
				sb.Append('\'');
			}
			// With only an end sheet, a name equal to baseSheetName is written alone; otherwise
			// baseSheetName:endSheet is written. Example: "$Sheet1.A1:.B2" gives "Sheet1!A1:B2"
			// when the name does not look like a reference.
			if (startSheet == null)
			{
				if (endSheet == baseSheetName)
				{
					sb.Append(endSheet);
				}
				else
				{
					sb.Append(baseSheetName);
					sb.Append(':');
					sb.Append(endSheet);
				}
			}
			else if (endSheet == null || startSheet == endSheet)
			{
				sb.Append(startSheet);
			}
			else
			{
				sb.Append(startSheet);
				sb.Append(':');
				sb.Append(endSheet);
			}
			if (needsQuotes)
			{
				sb.Append('\'');
			}
			sb.Append('!');
		}
		sb.Append(startCell);
		sb.Append(':');
		sb.Append(endCell);
	}

	/// <summary>
	/// Writes a single reference. Without a sheet part, the text is written unchanged, and a
	/// leading dot is dropped. With a sheet part, the sheet name is written before "!" and the
	/// cell.
	/// </summary>
	private static void AppendCellReference(System.Text.StringBuilder sb, string expression)
	{
		if (expression.IndexOf("\uF016") != -1)
		{
			sb.Append("#REF!");
			return;
		}
		int num = IndexOfUnquoted('.', expression, 0);
		if (num == -1)
		{
			sb.Append(expression);
			return;
		}
		if (num == 0)
		{
			StringBuilderExtensions.AppendTail(sb, expression, 1);
			return;
		}
		string[] array = new string[2]
		{
			expression.Substring(0, num),
			expression.Substring(num + 1, expression.Length - (num + 1))
		};
		if (array[0][0] == '$')
		{
			array[0] = array[0].Substring(1);
		}
		if (array[0][0] != '\'')
		{
			// An unquoted sheet name that looks like a cell reference is wrapped in single quotes.
			if (SheetHelpers.LooksLikeReference(array[0], true))
			{
				sb.Append('\'');
				sb.Append(array[0]);
				sb.Append('\'');
			}
			else
			{
				sb.Append(array[0]);
			}
		}
		else if (array[0][array[0].Length - 1] != '\'')
		{
			// A quoted name that does not end in a quote is rewritten around its last quote.
			// Example: "'file'#$Sheet1" becomes "'[file]Sheet1'".
			num = array[0].LastIndexOf('\'');
			if (num != -1)
			{
				sb.Append('\'');
				sb.Append('[');
				int length = num - 1;
				sb.Append(array[0], 1, length);
				sb.Append(']');
				if (array[0][num + 1] == '$')
				{
					StringBuilderExtensions.AppendTail(sb, array[0], num + 1 + 1);
				}
				else
				{
					StringBuilderExtensions.AppendTail(sb, array[0], num + 2 + 1);
				}
				sb.Append('\'');
			}
			else
			{
				sb.Append(array[0]);
			}
		}
		else
		{
			sb.Append(array[0]);
		}
		sb.Append('!');
		sb.Append(array[1]);
	}

	/// <summary>
	/// A single run is stored as the plain value, or as the cached result of a formula cell.
	/// Several runs are joined into one string, and each run gets a FontSetting at its start and
	/// length. Example: "ab" and "cde" give "abcde" with settings (0, 2) and (2, 3).
	/// </summary>
	private void ApplyRichText(Cell cell, System.Collections.ArrayList entries)
	{
		if (entries.Count == 1)
		{
			if (cell.cbkc())
			{
				((FormulaCell)cell.cbju.bwae).avde(cell.cbjv, (object)((FontEntry)entries[0]).Label);
			}
			else
			{
				cell.PutValue(((FontEntry)entries[0]).Label);
			}
			if (currentHyperlink != null)
			{
				currentHyperlink.cfpx(((FontEntry)entries[0]).Label);
				currentHyperlink = null;
			}
			return;
		}
		System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
		System.Collections.ArrayList fontSettings = new System.Collections.ArrayList();
		for (int i = 0; i < entries.Count; i++)
		{
			FontEntry entry = (FontEntry)entries[i];
			FontSetting fontSetting = new FontSetting(stringBuilder.Length, entry.Label.Length, context.ahzc.Worksheets);
			fontSettings.Add(fontSetting);
			stringBuilder.Append(entry.Label);
			// A run without its own font takes the font of the cell's style.
			if (entry.TextFont == null)
			{
				fontSetting.Font.cetl(cell.cbkn().Font, null);
			}
			else
			{
				fontSetting.Font.cetl(entry.TextFont, null);
			}
		}
		cell.cbjy(stringBuilder.ToString(), fontSettings);
		if (currentHyperlink != null)
		{
			currentHyperlink.cfpx(stringBuilder.ToString());
			currentHyperlink = null;
		}
	}

	/// <summary>
	/// Reads one paragraph into richStrings. Fields, formatted runs, space runs, links and plain
	/// text are appended as runs, and adjacent runs that share a font are joined.
	/// </summary>
	[BoolFlag(true)]
	internal void ReadRichText(Cell cell, System.Collections.ArrayList richStrings, int rowCount, int columnCount, bool mergedCellWithValue, int richNodes)
	{
		// Every paragraph after the first starts with a line break. It is added to the last run,
		// or it becomes the first run when none exist yet.
		if (richNodes != 0)
		{
			if (richStrings.Count != 0)
			{
				((FontEntry)richStrings[richStrings.Count - 1]).Label += "\n";
			}
			else
			{
				FontEntry item = new FontEntry
				{
					Label = "\n"
				};
				richStrings.Add(item);
			}
		}
		if (reader.IsEmptyElement())
		{
			reader.SkipElementContent();
			return;
		}
		reader.Read();
		while (reader.GetNodeType() != NodeKind2.EndElement)
		{
			reader.MoveToContent();
			if (reader.GetNodeType() == NodeKind2.Element)
			{
				string text = reader.GetQualifiedName().ToLower();
				if (text == "script")
				{
					ReadField(Aspose.Cells.Ods.OdsCellFieldType.Date, cell.Row, cell.Column, richStrings);
				}
				else if (text == "sheetname")
				{
					ReadField(Aspose.Cells.Ods.OdsCellFieldType.SheetName, cell.Row, cell.Column, richStrings);
				}
				else if (text == "title")
				{
					ReadField(Aspose.Cells.Ods.OdsCellFieldType.Title, cell.Row, cell.Column, richStrings);
				}
				else if (text == "richxml")
				{
					ReadFormattedText(richStrings, null, cell, rowCount, columnCount, mergedCellWithValue);
				}
				else if (text == "merge")
				{
					FontEntry entry = new FontEntry();
					// A width from 1 to 4095 gives that many spaces; a missing or out-of-range
					// width gives one space.
					int num = reader.GetAttributeInt("width", null, -1);
					entry.Label = " ";
					if (num > 0 && num < 4096)
					{
						System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
						for (int i = 0; i < num; i++)
						{
							stringBuilder.Append(' ');
						}
						entry.Label = stringBuilder.ToString();
					}
					AppendEntry(richStrings, entry);
					reader.SkipElementContent();
				}
				else if (text == "linkxml")
				{
					ReadHyperlink(richStrings, cell, null, rowCount, columnCount, mergedCellWithValue);
				}
				else
				{
					reader.SkipElementContent();
				}
			}
			else
			{
				if (reader.GetNodeType() == NodeKind2.Text)
				{
					FontEntry entry2 = new FontEntry();
					entry2.Label = reader.ReadValueString();
					AppendEntry(richStrings, entry2);
				}
				reader.SkipElementContent();
			}
		}
		// After the loop stops at the end tag, SkipNode moves past it.
		reader.SkipNode();
	}

	/// <summary>
	/// Registers a field of the given type at the cell and appends the element's text as a run. A
	/// format attribute is converted through ahzf.aovo, and the first result is used when it is a
	/// string.
	/// </summary>
	private void ReadField(Aspose.Cells.Ods.OdsCellFieldType fieldType, int startRowIndex, int startColumnIndex, System.Collections.ArrayList richStrings)
	{
		string format = reader.GetAttributeValue("format", null);
		if (format != null)
		{
			object[] array = context.ahzf.aovo(format, worksheet.cizr());
			if (array != null)
			{
				format = array[0] as string;
			}
		}
		cells.OdsCellFields.Add(startRowIndex, startColumnIndex, fieldType, format);
		FontEntry entry = new FontEntry();
		entry.Label = reader.ReadElementText();
		AppendEntry(richStrings, entry);
	}

	/// <summary>
	/// Joins the item into the last run when both fonts compare equal with ==; otherwise adds it as
	/// a new run. Example: "ab" followed by "c" in the same font gives one run "ab" + "c" = "abc".
	/// </summary>
	private static void AppendEntry(System.Collections.ArrayList richStrings, FontEntry item)
	{
		if (richStrings.Count > 0 && richStrings[richStrings.Count - 1] is FontEntry last && last.TextFont == item.TextFont)
		{
			if (last.Label == null)
			{
				last.Label = item.Label;
			}
			else
			{
				last.Label += item.Label;
			}
		}
		else
		{
			richStrings.Add(item);
		}
	}

	/// <summary>
	/// Reads a formatted run. The RichXml attribute selects a font from the context table, and text
	/// without it falls back to the font passed in. A nested script element is read recursively
	/// with this element's font as the fallback.
	/// </summary>
	[BoolFlag(true)]
	internal void ReadFormattedText(System.Collections.ArrayList richStrings, Font font, Cell cell, int rowCount, int columnCount, bool mergedCellWithValue)
	{
		FontEntry entry = new FontEntry();
		if (reader.HasAttributes())
		{
			while (reader.MoveToNextAttribute())
			{
				if (reader.GetQualifiedName() == "RichXml")
				{
					entry.TextFont = (Font)context.ahzh[reader.ReadValueString()];
				}
			}
			reader.ResetToRoot();
		}
		if (reader.IsEmptyElement())
		{
			reader.SkipElementContent();
			return;
		}
		reader.Read();
		while (reader.GetNodeType() != NodeKind2.EndElement)
		{
			reader.MoveToContent();
			if (reader.GetNodeType() == NodeKind2.Element)
			{
				string text = reader.GetQualifiedName().ToLower();
				if (text == "script")
				{
					ReadFormattedText(richStrings, entry.TextFont, cell, rowCount, columnCount, mergedCellWithValue);
				}
				else if (text == "merge")
				{
					FontEntry spaces = new FontEntry();
					int num = reader.GetAttributeInt("width", null, -1);
					spaces.Label = " ";
					if (num > 0 && num < 4096)
					{
						System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
						for (int i = 0; i < num; i++)
						{
							stringBuilder.Append(' ');
						}
						spaces.Label = stringBuilder.ToString();
					}
					spaces.TextFont = ((entry.TextFont != null) ? entry.TextFont : font);
					AppendEntry(richStrings, spaces);
					reader.SkipElementContent();
				}
				else if (text == "linkxml")
				{
					ReadHyperlink(richStrings, cell, entry.TextFont, rowCount, columnCount, mergedCellWithValue);
				}
				else
				{
					reader.SkipElementContent();
				}
			}
			else
			{
				if (reader.GetNodeType() == NodeKind2.Text)
				{
					FontEntry textEntry = new FontEntry();
					textEntry.TextFont = ((entry.TextFont != null) ? entry.TextFont : font);
					textEntry.Label = reader.ReadValueString();
					AppendEntry(richStrings, textEntry);
				}
				reader.SkipElementContent();
			}
		}
		reader.SkipNode();
	}

	/// <summary>
	/// The whole element is handed to a gie reader built for this workbook and sheet.
	/// </summary>
	private void ReadMetadata()
	{
		gie metadataReader = new gie(context, worksheet, reader);
		metadataReader.bcbh();
	}

	/// <summary>
	/// Clears the sheet's list of registered range formats before reading, so entries listed by
	/// cells or columns read earlier are dropped. Each conditionalformattingcollection child is
	/// then read.
	/// </summary>
	private void ReadConditionalFormattings()
	{
		if (reader.IsEmptyElement())
		{
			reader.SkipElementContent();
			return;
		}
		reader.Read();
		sheetContext.asmj.Clear();
		while (DocumentHelpers.AdvanceToStart(reader))
		{
			if (reader.GetQualifiedName() == "conditionalformattingcollection")
			{
				ReadConditionalFormatting();
			}
			else
			{
				reader.SkipElementContent();
			}
		}
	}

	private void ReadConditionalFormatting()
	{
		// The element's range attribute is resolved to ranges. When it cannot be resolved, the
		// element is skipped and no collection is created.
		Aspose.Cells.Range[] ranges = ConversionHelper.ResolveRanges(reader.GetAttributeNode(StringTable.xjd(-301334171), null).bgqv(), context, worksheet, null);
		if (ranges == null || reader.IsEmptyElement())
		{
			reader.SkipElementContent();
			return;
		}
		reader.Read();
		MergedRowRanges areas = new MergedRowRanges(ranges.Length + 4);
		for (int i = 0; i < ranges.Length; i++)
		{
			areas.bzlb(ranges[i].chad());
		}
		FormatConditionCollection conditions = new FormatConditionCollection(worksheet.cjbj());
		// The collection is added to the worksheet and given its areas before any condition is
		// read, so each condition is created inside a complete collection.
		worksheet.cizf.ccxb(conditions);
		conditions.cfhz = areas;
		while (DocumentHelpers.AdvanceToStart(reader))
		{
			string name = reader.GetQualifiedName();
			if (name == StringTable.xjd(-301321031))
			{
				ReadCellValueCondition(conditions);
			}
			else if (name == StringTable.xjd(-301334206))
			{
				ReadTimePeriodCondition(conditions);
			}
			else if (name == StringTable.xjd(-301332804))
			{
				ReadColorScale(conditions);
			}
			else if (name == StringTable.xjd(-301332830))
			{
				ReadDataBar(conditions);
			}
			else if (name == StringTable.xjd(-301332845))
			{
				ReadIconSet(conditions);
			}
			else
			{
				reader.SkipElementContent();
			}
		}
	}

	/// <summary>
	/// Adds a time-period condition. timePeriod sets the period, and Formula passes its text to
	/// iwa.bqix.
	/// </summary>
	private void ReadTimePeriodCondition(FormatConditionCollection conditions)
	{
		FormatCondition formatCondition = new FormatCondition(conditions);
		formatCondition.Type = FormatConditionType.TimePeriod;
		conditions.cfig(formatCondition);
		if (reader.HasAttributes())
		{
			while (reader.MoveToNextAttribute())
			{
				string text = reader.GetQualifiedName();
				if (!(text == "timePeriod"))
				{
					if (text == "Formula")
					{
						iwa.bqix(formatCondition, reader.ReadValueString(), context);
					}
				}
				else
				{
					formatCondition.TimePeriod = ConversionHelper.ParseTimePeriod(reader.GetValue());
				}
			}
			reader.ResetToRoot();
		}
		reader.SkipElementContent();
	}

	/// <summary>
	/// Adds a cell-value condition. The Formula attribute holds the condition expression, and Text
	/// is passed to iwa.bqix. Without a Formula attribute, the condition stays with type CellValue.
	/// </summary>
	private void ReadCellValueCondition(FormatConditionCollection conditions)
	{
		FormatCondition formatCondition = new FormatCondition(conditions);
		formatCondition.Type = FormatConditionType.CellValue;
		conditions.cfig(formatCondition);
		string formula = null;
		string condition = null;
		if (reader.HasAttributes())
		{
			while (reader.MoveToNextAttribute())
			{
				string name = reader.GetQualifiedName();
				if (name == "Formula")
				{
					condition = reader.GetValue();
				}
				else if (name == "Text")
				{
					formula = reader.ReadValueString();
				}
			}
			reader.ResetToRoot();
		}
		if (condition == null)
		{
			reader.SkipElementContent();
			return;
		}
		iwa.bqix(formatCondition, formula, context);
		reader.SkipElementContent();
		// An expression of the form kind(argument) is split at the first '(' with the last
		// character dropped. Example: "top10(5)" gives kind "top10" and argument "5". Without '(',
		// kind and argument are both the whole text.
		int num = condition.IndexOf('(');
		string argument = condition;
		string kind = argument;
		if (num != -1)
		{
			kind = argument.Substring(0, num);
			argument = argument.Substring(num + 1, argument.Length - (num + 2));
		}
		// The kind matching this table string becomes an expression condition that uses the
		// argument as its formula.
		if (kind == StringTable.xjd(-301332748))
		{
			formatCondition.Type = FormatConditionType.Expression;
			formatCondition.cfhg(argument, null, context.ahzv);
			return;
		}
		switch (kind)
		{
		case "duplicateValues":
			formatCondition.Type = FormatConditionType.DuplicateValues;
			break;
		case "uniqueValues":
			formatCondition.Type = FormatConditionType.UniqueValues;
			break;
		case "top10":
			formatCondition.Type = FormatConditionType.Top10;
			if (!string.IsNullOrEmpty(argument))
			{
				formatCondition.Top10.Rank = ConversionHelper.ParseInt(argument);
			}
			break;
		case "top10bottom":
			formatCondition.Type = FormatConditionType.Top10;
			formatCondition.Top10.IsBottom = true;
			if (!string.IsNullOrEmpty(argument))
			{
				formatCondition.Top10.Rank = ConversionHelper.ParseInt(argument);
			}
			break;
		case "top10percent":
			formatCondition.Type = FormatConditionType.Top10;
			formatCondition.Top10.IsPercent = true;
			if (!string.IsNullOrEmpty(argument))
			{
				formatCondition.Top10.Rank = ConversionHelper.ParseInt(argument);
			}
			break;
		case "bottom10percent":
			formatCondition.Type = FormatConditionType.Top10;
			formatCondition.Top10.IsPercent = true;
			formatCondition.Top10.IsBottom = true;
			if (!string.IsNullOrEmpty(argument))
			{
				formatCondition.Top10.Rank = ConversionHelper.ParseInt(argument);
			}
			break;
		case "aboveaverage":
			formatCondition.Type = FormatConditionType.AboveAverage;
			break;
		case "abovestddev":
			formatCondition.Type = FormatConditionType.AboveAverage;
			formatCondition.AboveAverage.IsEqualAverage = true;
			break;
		case "belowaverage":
			formatCondition.Type = FormatConditionType.AboveAverage;
			formatCondition.AboveAverage.IsAboveAverage = false;
			break;
		case "belowstddev":
			formatCondition.Type = FormatConditionType.AboveAverage;
			formatCondition.AboveAverage.IsAboveAverage = false;
			formatCondition.AboveAverage.IsEqualAverage = true;
			break;
		case "errors":
			formatCondition.Type = FormatConditionType.ContainsErrors;
			break;
		case "noerrors":
			formatCondition.Type = FormatConditionType.NotContainsErrors;
			break;
		case "begins-with":
			formatCondition.Type = FormatConditionType.BeginsWith;
			formatCondition.Text = argument;
			break;
		case "ends-with":
			formatCondition.Type = FormatConditionType.EndsWith;
			formatCondition.Text = argument;
			break;
		case "containstext":
			formatCondition.Type = FormatConditionType.ContainsText;
			formatCondition.Text = argument;
			break;
		case "notcontainstext":
			formatCondition.Type = FormatConditionType.NotContainsText;
			formatCondition.Text = argument;
			break;
		case "between":
		{
			formatCondition.Type = FormatConditionType.CellValue;
			formatCondition.Operator = OperatorType.Between;
			string[] bounds = new string[2];
			iwa.bqix(argument, -1, bounds);
			formatCondition.cfhg(bounds[0], bounds[1], context.ahzv);
			break;
		}
		case "notbetween":
		{
			formatCondition.Type = FormatConditionType.CellValue;
			formatCondition.Operator = OperatorType.NotBetween;
			string[] bounds2 = new string[2];
			iwa.bqix(argument, -1, bounds2);
			formatCondition.cfhg(bounds2[0], bounds2[1], context.ahzv);
			break;
		}
		default:
		{
			// Any other kind is parsed in full by iwa.bqiy, which returns the operator and fills
			// both operand formulas. A text that had parentheses is restored whole first.
			if (num != -1)
			{
				argument = condition;
			}
			if (!string.IsNullOrEmpty(argument))
			{
				string[] array = new string[2];
				formatCondition.Type = FormatConditionType.CellValue;
				OperatorType operatorType = iwa.bqiy(argument, -1, array);
				formatCondition.Type = FormatConditionType.CellValue;
				formatCondition.Operator = operatorType;
				formatCondition.cfhg(array[0], array[1], context.ahzv);
			}
			break;
		}
		}
	}

	/// <summary>
	/// Reads the Type, Val and Color attributes of one value. The value is stored with exactly one
	/// leading '=', whether or not Val had one, and an empty Val leaves Value unset. The color is
	/// returned, or null when there is none.
	/// </summary>
	private CellColor2 ReadConditionValue(ConditionalFormattingValue value)
	{
		CellColor2 result = null;
		string text = null;
		if (reader.HasAttributes())
		{
			while (reader.MoveToNextAttribute())
			{
				string name = reader.GetQualifiedName();
				if (!(name == "Type"))
				{
					if (!(name == "Val"))
					{
						if (!(name == "Color"))
						{
							continue;
						}
						result = new CellColor2(false, ColorType.RGB, ConversionHelper.ParseColor(reader.GetValue()).ToArgb());
					}
					else
					{
						text = reader.GetValue();
						if (text.StartsWith("="))
						{
							text = text.Substring(1);
						}
					}
				}
				else
				{
					value.Type = ConversionHelper.ParseFormatConditionValueType(reader.GetValue());
				}
			}
			reader.ResetToRoot();
		}
		reader.SkipElementContent();
		if (!string.IsNullOrEmpty(text))
		{
			value.Value = "=" + text;
		}
		return result;
	}

	private void ReadColorScale(FormatConditionCollection conditions)
	{
		if (reader.IsEmptyElement())
		{
			reader.SkipElementContent();
			return;
		}
		FormatCondition formatCondition = new FormatCondition(conditions);
		formatCondition.Type = FormatConditionType.ColorScale;
		conditions.cfig(formatCondition);
		ColorScale colorScale = new ColorScale(formatCondition);
		ConditionalFormattingValueCollection values = new ConditionalFormattingValueCollection(formatCondition);
		System.Collections.ArrayList colors = new System.Collections.ArrayList(3);
		reader.Read();
		while (DocumentHelpers.AdvanceToStart(reader))
		{
			if (reader.GetQualifiedName() == "cfvo")
			{
				ConditionalFormattingValue conditionalFormattingValue = new ConditionalFormattingValue(formatCondition);
				CellColor2 color = ReadConditionValue(conditionalFormattingValue);
				if (color != null)
				{
					colors.Add(color);
				}
				values.ccxv(conditionalFormattingValue);
			}
			else
			{
				reader.SkipElementContent();
			}
		}
		// Two values make a two-color scale and three make a three-color scale. Any other count
		// returns with the condition added but no scale attached.
		if (values.Count == 2)
		{
			colorScale.ccuw = values[0];
			colorScale.ccuy = values[1];
			colorScale.ccvc((CellColor2)colors[0]);
			colorScale.ccve((CellColor2)colors[1]);
		}
		else if (values.Count == 3)
		{
			colorScale.ccuw = values[0];
			colorScale.ccux = values[1];
			colorScale.ccuy = values[2];
			colorScale.ccvc((CellColor2)colors[0]);
			colorScale.ccvd((CellColor2)colors[1]);
			if (colors.Count > 2)
			{
				colorScale.ccve((CellColor2)colors[2]);
			}
		}
		else
		{
			return;
		}
		formatCondition.cfhg(colorScale);
	}

	/// <summary>
	/// Adds a data-bar condition and reads its colors and lengths. Missing length attributes fall
	/// back to 10 and 90 when the attribute is present but empty.
	/// </summary>
	private void ReadDataBar(FormatConditionCollection conditions)
	{
		if (reader.IsEmptyElement())
		{
			reader.SkipElementContent();
			return;
		}
		FormatCondition formatCondition = new FormatCondition(conditions);
		formatCondition.Type = FormatConditionType.DataBar;
		conditions.cfig(formatCondition);
		DataBar dataBar = new DataBar(formatCondition);
		if (reader.HasAttributes())
		{
			while (reader.MoveToNextAttribute())
			{
				switch (reader.GetQualifiedName())
				{
				case "negativeBarColor":
					dataBar.NegativeBarFormat.Color = ConversionHelper.ParseColor(reader.GetValue());
					break;
				case "color":
					dataBar.Color = ConversionHelper.ParseColor(reader.GetValue());
					break;
				case "axisCxml":
					dataBar.AxisColor = ConversionHelper.ParseColor(reader.GetValue());
					break;
				case "minLength":
					dataBar.MinLength = reader.ReadValueInt(10);
					break;
				case "maxLength":
					dataBar.MaxLength = reader.ReadValueInt(90);
					break;
				}
			}
			reader.ResetToRoot();
		}
		reader.Read();
		while (DocumentHelpers.AdvanceToStart(reader))
		{
			if (reader.GetQualifiedName() == "cfvo")
			{
				ConditionalFormattingValue conditionalFormattingValue = new ConditionalFormattingValue(formatCondition);
				ReadConditionValue(conditionalFormattingValue);
				// The first value read becomes the minimum and the next becomes the maximum. A
				// value of type AutomaticMin always replaces the minimum, whatever its position.
				if (conditionalFormattingValue.Type == FormatConditionValueType.AutomaticMin)
				{
					dataBar.cdbf = null;
				}
				if (dataBar.cdbf == null)
				{
					dataBar.cdbf = conditionalFormattingValue;
				}
				else
				{
					dataBar.cdbg = conditionalFormattingValue;
				}
			}
			else
			{
				reader.SkipElementContent();
			}
		}
		formatCondition.cfhg(dataBar);
	}

	/// <summary>
	/// Adds an icon-set condition. The icon set is attached before its values are read, and each
	/// value is added to Cfvos before its attributes are filled.
	/// </summary>
	private void ReadIconSet(FormatConditionCollection conditions)
	{
		if (reader.IsEmptyElement())
		{
			reader.SkipElementContent();
			return;
		}
		FormatCondition formatCondition = new FormatCondition(conditions);
		formatCondition.Type = FormatConditionType.IconSet;
		conditions.cfig(formatCondition);
		IconSet iconSet = new IconSet(formatCondition);
		formatCondition.cfhg(iconSet);
		if (reader.HasAttributes())
		{
			while (reader.MoveToNextAttribute())
			{
				if (reader.GetQualifiedName() == "iconSetCxml")
				{
					iconSet.cfqq(EnumStringConverter.TextToIconSet(reader.GetValue()));
				}
			}
			reader.ResetToRoot();
		}
		reader.Read();
		while (DocumentHelpers.AdvanceToStart(reader))
		{
			if (reader.GetQualifiedName() == "cfvo")
			{
				ConditionalFormattingValue conditionalFormattingValue = new ConditionalFormattingValue(formatCondition);
				iconSet.Cfvos.ccxv(conditionalFormattingValue);
				ReadConditionValue(conditionalFormattingValue);
			}
			else
			{
				reader.SkipElementContent();
			}
		}
	}

	/// <summary>
	/// Reads the link's text as a formatted run and then adds a hyperlink over rowCount by
	/// columnCount cells from the cursor. An empty address adds no link.
	/// </summary>
	[BoolFlag(true)]
	internal void ReadHyperlink(System.Collections.ArrayList richStrings, Cell mergedCell, Font font, int rowCount, int columnCount, bool mergedCellWithValue)
	{
		string address = null;
		if (reader.HasAttributes())
		{
			while (reader.MoveToNextAttribute())
			{
				if (reader.GetQualifiedName() == "url")
				{
					address = reader.ReadValueString();
				}
			}
			reader.ResetToRoot();
		}
		ReadFormattedText(richStrings, font, mergedCell, rowCount, columnCount, mergedCellWithValue);
		if (string.IsNullOrEmpty(address))
		{
			return;
		}
		HyperlinkCollection hyperlinkCollection = sheetContext.asmb.ciyd;
		// A '#' address points inside the workbook. An existing sheet name gets a table separator
		// and that sheet's active cell appended. Otherwise dots become '!'. Example: "#Sheet2.B3"
		// with no sheet of that name gives "Sheet2!B3".
		if (address[0] == '#')
		{
			address = address.Substring(1);
			if (context.ahzc.Worksheets[address] == null)
			{
				if (address.IndexOf('.') != -1)
				{
					address = address.Replace('.', '!');
				}
			}
			else
			{
				address = address + StringTable.xjd(-301352893) + context.ahzc.Worksheets[address].ActiveCell;
			}
		}
		int index = hyperlinkCollection.cfqb(rowIndex, columnIndex, rowCount, columnCount, address, false, CellFormatInfo.None);
		currentHyperlink = hyperlinkCollection[index];
		// When mergedCellWithValue is false, the link is tied to the cell through cfpw. When it is
		// true and the workbook setting asks for it, the cell's font color is set to blue.
		if (!mergedCellWithValue)
		{
			if (mergedCell != null)
			{
				currentHyperlink.cfpw(mergedCell);
			}
		}
		else if (mergedCell != null && context.ahzs.ApplyExcelDefaultStyleToHyperlink)
		{
			Style style = mergedCell.GetStyle(false);
			style.Font.Color = System.Drawing.Color.Blue;
			mergedCell.SetStyle(style);
		}
	}

	/// <summary>
	/// Entry in the chain that tracks open row nodes. It is linked both ways so EnsureRowNode can
	/// insert on either side of the cursor and CloseRowNodes can walk back from the tail.
	/// </summary>
	private sealed class RowNode
	{
		internal RowNode previous;

		internal RowNode next;

		internal Row row;
	}
}
