/// <summary>
/// Writes one table from parsed table records onto TargetSheet. WriteTable drives the whole
/// process. It finds the table record through Context, lets ReadTableInfo fill this object's fields
/// from tokens, and sets the workbook default style, the sheet name or title row, header styles and
/// freeze panes. It then loads the lists behind the index-keyed lookups (GetStyle, GetColumnInfo,
/// GetChildSheet, GetPivotBytes, ApplyFormula, GetRowData), applies row and column sizes, writes
/// the row blocks with SheetRecordLoader, and returns the next free row. CurrentRow and
/// IsFirstTable are set on each call and steer the row offsets. Context.asnv carries, across
/// tables, the body style that set the workbook default.
/// </summary>
internal sealed class SheetTableBuilder
{
	[FieldFlag]
	internal ParseContext Context;

	[FieldFlag]
	internal Aspose.Cells.Worksheet TargetSheet;

	/// <summary>
	/// Comes from token 1 and is passed to each formula resolver in GetPivotBytes.
	/// </summary>
	internal string SourceName;

	internal PayloadMessage4 TitleStyle;

	internal PayloadMessage4 BodyStyle;

	internal PayloadMessage4 HeaderRowTextStyle;

	internal PayloadMessage4 HeaderColumnTextStyle;

	internal PayloadMessage4 FooterRowTextStyle;

	internal PayloadMessage4 BodyTextStyle;

	internal PayloadMessage4 HeaderRowStyle;

	internal PayloadMessage4 ColumnStyle;

	internal PayloadMessage4 FooterRowStyle;

	internal PayloadMessage4 TableNameStyle;

	internal PayloadMessage4 TableBorderStyle;

	internal PayloadMessage4 SortState;

	/// <summary>
	/// Set by token 4. WriteTable reads its lists right after ReadTableInfo, so the table record
	/// must carry that token.
	/// </summary>
	internal ChartData TableInfo;

	/// <summary>
	/// FirstRow and FirstColumn come from tokens 6 and 7 and build the TableLayout. FirstColumn is
	/// also the number of columns the title cell is merged across.
	/// </summary>
	internal int FirstRow;

	internal int FirstColumn;

	internal string TableName;

	/// <summary>
	/// Comes from token 9 and gives the header row count, styled starting at CurrentRow.
	/// ApplyFreezePanes adds the row offset to it, so after that call it is no longer the plain
	/// count.
	/// </summary>
	internal int RowCount;

	internal int HeaderColumnCount;

	private bool FreezeHeaderRows;

	private bool FreezeHeaderColumns;

	/// <summary>
	/// -1 means token 16 or 17 was absent. ApplySheetSettings skips negative values, and
	/// ComputeStartRow returns 0 for them.
	/// </summary>
	private double DefaultRowHeight = -1.0;

	private double DefaultColumnWidth = -1.0;

	internal bool ShowTableName;

	private int FooterRowCount;

	private int RowOptions;

	private int ColumnOptions;

	internal System.Collections.Hashtable StyleCache;

	/// <summary>
	/// This map and the index-keyed maps below back the Get methods. A missing index reads as null
	/// from Hashtable.
	/// </summary>
	internal System.Collections.Hashtable StyleDataMap;

	internal System.Collections.Hashtable NoteDataMap;

	internal System.Collections.Hashtable NoteImporters;

	private ProtoRecord NoteStorage;

	internal System.Collections.Hashtable ColumnInfoMap;

	internal System.Collections.Hashtable FormulaResolvers;

	internal System.Collections.Hashtable FormulaDataMap;

	internal System.Collections.Hashtable RowDataMap;

	internal FormulaParser3 FormulaParser;

	internal ExternalReferenceResolver ReferenceResolver;

	internal uint OwnerId;

	internal uint ModelId;

	internal PayloadMessage4 HeaderFilterStyle;

	internal PayloadMessage4 AutoFilterStyle;

	internal PayloadMessage4 HiddenItemsData;

	internal ListTableDefinition ListDefinition;

	internal bool IsProcessed = false;

	/// <summary>
	/// The sheet row where this table's content starts. WriteTable sets it from startRow,
	/// ApplySheetSettings may recompute it and moves it below a title row, and header styles, row
	/// sizes and the first row block are all offset by it.
	/// </summary>
	internal int CurrentRow;

	/// <summary>
	/// Only the first table sets the standard width and height, CodeName, header column styles and
	/// freeze panes.
	/// </summary>
	private bool IsFirstTable;

	[FieldFlag]
	internal ProtoRecord DataStorage;

	/// <summary>
	/// Every map except NoteImporters is created here; NoteImporters is created on first use in
	/// GetChildSheet.
	/// </summary>
	internal SheetTableBuilder(ParseContext context, Aspose.Cells.Worksheet sheet)
	{
		this.Context = context;
		this.TargetSheet = sheet;
		this.FormulaParser = new FormulaParser3(sheet, CellFlags2.yws, false);
		this.StyleCache = new System.Collections.Hashtable();
		this.StyleDataMap = new System.Collections.Hashtable();
		this.ColumnInfoMap = new System.Collections.Hashtable();
		this.FormulaResolvers = new System.Collections.Hashtable();
		this.FormulaDataMap = new System.Collections.Hashtable();
		this.NoteDataMap = new System.Collections.Hashtable();
		this.RowDataMap = new System.Collections.Hashtable();
		this.ReferenceResolver = new ExternalReferenceResolver(this);
	}

	internal NamedReferenceParser GetRowData(int index)
	{
		return (NamedReferenceParser)this.RowDataMap[index];
	}

	internal Aspose.Cells.Style GetStyle(int index, ProtoRecord storage)
	{
		PayloadMessage4 styleData = (PayloadMessage4)this.StyleDataMap[index];
		return this.Context.asoj(styleData, storage);
	}

	/// <summary>
	/// When the stored format has a ConditionSet, the method returns the first entry in
	/// Context.asnr whose ConditionSet is equal, so formats with equal sets resolve to one object.
	/// Otherwise it returns the stored format.
	/// </summary>
	internal FormatRecord3 GetColumnInfo(int index)
	{
		FormatRecord3 format = (FormatRecord3)this.ColumnInfoMap[index];
		if (format == null)
		{
			return null;
		}
		if (format.ConditionSet != null)
		{
			foreach (FormatRecord3 candidate in this.Context.asnr)
			{
				if (candidate.ConditionSet.Equals(format.ConditionSet))
				{
					return candidate;
				}
			}
		}
		return format;
	}

	/// <summary>
	/// Importers are cached by the note data's Code, so different indices that point at one code
	/// share one importer. Each importer reads from NoteStorage, which WriteTable sets from the
	/// Trend list, so content exists only after that load.
	/// </summary>
	internal CommentImporter GetChildSheet(int index)
	{
		PayloadMessage4 noteData = (PayloadMessage4)this.NoteDataMap[index];
		if (noteData == null)
		{
			return null;
		}
		if (this.NoteImporters == null)
		{
			this.NoteImporters = new System.Collections.Hashtable();
		}
		int code = noteData.Code;
		CommentImporter importer = (CommentImporter)this.NoteImporters[code];
		if (importer == null)
		{
			importer = new CommentImporter(this.Context, this);
			importer.ImportFrom(this.NoteStorage, code);
			this.NoteImporters.Add(code, importer);
		}
		return importer;
	}

	internal byte[] GetPivotBytes(int index, int row, int column)
	{
		FormulaRangeResolver resolver = (FormulaRangeResolver)this.FormulaResolvers[index];
		if (resolver == null)
		{
			return null;
		}
		// One parser is shared by all resolvers, so adrq and adrr get this row and column before
		// each resolve. The column is cut to short.
		this.FormulaParser.adrq = row;
		this.FormulaParser.adrr = (short)column;
		return resolver.ResolveFormula(this.FormulaParser, this.SourceName);
	}

	internal void ApplyFormula(Aspose.Cells.Cell cell, int index)
	{
		PayloadMessage4 styleData = (PayloadMessage4)this.FormulaDataMap[index];
		if (styleData == null)
		{
			return;
		}
		ProtoRecord storage = this.Context.asoi;
		RecordReader4 reader = this.Context.asoj(styleData.Code, RecordId.bsze, storage, true);
		if (reader == null)
		{
			throw new Aspose.Cells.CellsException(Aspose.Cells.ExceptionType.IO, "Can't find FRT.");
		}
		// text stays null when the rich text is empty. Otherwise "=" is added only when missing:
		// "SUM(A1)" becomes "=SUM(A1)", and "=A2" is kept as it is.
		string text = null;
		RichTextCell richText = RichTextCell.ReadRecords(this.Context, reader, 1);
		if (!string.IsNullOrEmpty(richText.PlainText))
		{
			if (richText.PlainText.StartsWith("="))
			{
				text = richText.PlainText;
			}
			else
			{
				text = "=" + richText.PlainText;
			}
		}
		Aspose.Cells.FormulaParseOptions cellsOption = new Aspose.Cells.FormulaParseOptions
		{
			cfjr = false
		};
		cell.SetFormula(text, cellsOption);
	}

	/// <summary>
	/// Runs only for the first table and only when TargetSheet.cizx() is false. With both flags
	/// set, rows and columns freeze together when either count is nonzero. Rows alone need RowCount
	/// nonzero. Columns alone need HeaderColumnCount nonzero and ignore offset. Example: RowCount 1
	/// with offset 2 becomes 3, and FreezePanes gets 3 as both the row and the row count.
	/// </summary>
	private void ApplyFreezePanes(int offset)
	{
		if (this.TargetSheet.cizx() || !this.IsFirstTable)
		{
			return;
		}
		if (this.FreezeHeaderRows)
		{
			if (this.FreezeHeaderColumns)
			{
				if (this.RowCount + this.HeaderColumnCount != 0)
				{
					this.RowCount += offset;
					this.TargetSheet.FreezePanes(this.RowCount, this.HeaderColumnCount, this.RowCount, this.HeaderColumnCount);
					return;
				}
			}
			else if (this.RowCount != 0)
			{
				this.RowCount += offset;
				this.TargetSheet.FreezePanes(this.RowCount, 0, this.RowCount, 16384);
				return;
			}
		}
		else if (this.FreezeHeaderColumns && this.HeaderColumnCount != 0)
		{
			this.TargetSheet.FreezePanes(0, this.HeaderColumnCount, 1048576, this.HeaderColumnCount);
		}
	}

	/// <summary>
	/// Converts the table's top position into a row count using the default row height. A zero
	/// height, an unset (negative) height or mode 1 gives row 0, and a negative top is clamped to 0.
	/// </summary>
	internal int ComputeStartRow(RangeInfo range, int mode)
	{
		double top = range.bbyr.bqzy.bdcc.bkck;
		if (top < 0.0)
		{
			top = 0.0;
		}
		if (this.DefaultRowHeight <= 0.0)
		{
			return 0;
		}
		if (mode == 1)
		{
			return 0;
		}
		// Example: a top of 45.0 with DefaultRowHeight 15.0 gives row 3. The cast truncates, so
		// 44.9 gives 2.
		return (int)(top / this.DefaultRowHeight);
	}

	private void ApplySheetSettings(RangeInfo range, ProtoRecord storage, Aspose.Cells.Style defaultStyle, int tableIndex, int mode)
	{
		// The standard width and height apply to the whole sheet, so only the first table sets
		// them, and only with a non-negative token value.
		if (this.DefaultColumnWidth >= 0.0 && this.IsFirstTable)
		{
			this.TargetSheet.Cells.StandardWidthInch = UnitConverter3.PointsToInches(this.DefaultColumnWidth);
		}
		if (this.DefaultRowHeight >= 0.0 && this.IsFirstTable)
		{
			this.TargetSheet.Cells.StandardHeight = System.Math.Round(this.DefaultRowHeight, 4);
			this.TargetSheet.Cells.IsDefaultRowHeightMatched = true;
		}
		// With one table per sheet, the sheet takes the table's name unless TargetSheet.cixw
		// already has an entry for it, and no title row is written.
		if (this.Context.asof.cgbf == Aspose.Cells.Numbers.LoadNumbersTableType.OneTablePerSheet)
		{
			if (!string.IsNullOrEmpty(this.TableName) && this.TargetSheet.cixw[this.TableName] == null)
			{
				this.TargetSheet.Name = this.TableName;
				return;
			}
		}
		else if (tableIndex >= 1 && this.ShowTableName && this.Context.asof.PreserveTableName && !string.IsNullOrEmpty(this.TableName))
		{
			if (this.IsFirstTable)
			{
				this.TargetSheet.CodeName = this.TableName;
			}
			if (tableIndex == 1)
			{
				this.CurrentRow = this.ComputeStartRow(range, mode);
			}
			// For a later table, when the used range ends exactly at CurrentRow, the title moves
			// down one row so it doesn't land on an occupied row.
			Aspose.Cells.Range usedRange = this.TargetSheet.Cells.cbnu();
			if (usedRange != null && tableIndex > 1 && usedRange.chad().EndRow == this.CurrentRow)
			{
				this.CurrentRow = usedRange.chad().EndRow + 1;
			}
			Aspose.Cells.Row row = this.TargetSheet.Cells.Rows[this.CurrentRow];
			Aspose.Cells.Cell cell = row[0];
			if (this.Context.asof.PreserveTableName)
			{
				cell.PutValue(this.TableName);
				// The title sits in column 0 and is merged over FirstColumn columns; afterwards
				// CurrentRow moves past it, so the table content starts on the next row.
				this.TargetSheet.Cells.Merge(cell.Row, cell.Column, 1, this.FirstColumn);
				if (this.TableNameStyle != null)
				{
					Aspose.Cells.Style style;
					// Without a base style, the title gets TableNameStyle merged alone. With one,
					// it starts from defaultStyle through chyq, and TableNameStyle is not applied.
					// Both cases end up centered and bold.
					if (defaultStyle == null)
					{
						style = this.MergeStyles(storage, null, this.TableNameStyle, null);
					}
					else
					{
						style = new Aspose.Cells.Style(this.Context.asnf.Worksheets);
						style.chyq(defaultStyle, null);
					}
					style.HorizontalAlignment = Aspose.Cells.TextAlignmentType.Center;
					style.Font.IsBold = true;
					cell.SetStyle(style);
				}
				row.IsHeightMatched = true;
				this.CurrentRow++;
				return;
			}
		}
		else if (!this.ShowTableName && tableIndex == 1)
		{
			this.CurrentRow = this.ComputeStartRow(range, mode);
		}
	}

	/// <summary>
	/// Header rows are styled from CurrentRow for RowCount rows. Header column styles cover whole
	/// sheet columns, so only the first table applies them, and only when CurrentRow is 1. A null
	/// merged style skips either step.
	/// </summary>
	private void ApplyHeaderStyles(ProtoRecord storage, Aspose.Cells.Style baseStyle)
	{
		if (this.RowCount > 0)
		{
			Aspose.Cells.Style style = this.MergeStyles(storage, this.HeaderRowStyle, this.HeaderRowTextStyle, baseStyle);
			if (style != null)
			{
				for (int i = 0; i < this.RowCount; i++)
				{
					this.TargetSheet.Cells.Rows[i + this.CurrentRow].SetStyle(style);
				}
			}
		}
		if (this.HeaderColumnCount > 0 && this.IsFirstTable && this.CurrentRow == 1)
		{
			Aspose.Cells.Style style = this.MergeStyles(storage, this.ColumnStyle, this.HeaderColumnTextStyle, baseStyle);
			if (style != null)
			{
				for (int i = 0; i < this.HeaderColumnCount; i++)
				{
					this.TargetSheet.Cells.Columns[i].SetStyle(style);
				}
			}
		}
	}

	/// <summary>
	/// A style is created only once either part resolves through Context.asoj, starting from
	/// baseStyle when one is given. first is applied with ApplyStyleFlags mode 0 and second with
	/// mode 1 onto the same style. When neither resolves, the result is null.
	/// </summary>
	private Aspose.Cells.Style MergeStyles(ProtoRecord storage, PayloadMessage4 first, PayloadMessage4 second, Aspose.Cells.Style baseStyle)
	{
		Aspose.Cells.Style style = null;
		Aspose.Cells.Style style2 = this.Context.asoj(first, storage);
		if (style2 != null)
		{
			if (style == null)
			{
				style = new Aspose.Cells.Style(this.Context.asnf.Worksheets);
				if (baseStyle != null)
				{
					style.chyq(baseStyle, null);
				}
			}
			WorkbookUtils.ApplyStyleFlags(style2, style, 0);
		}
		style2 = this.Context.asoj(second, storage);
		if (style2 != null)
		{
			if (style == null)
			{
				style = new Aspose.Cells.Style(this.Context.asnf.Worksheets);
				if (baseStyle != null)
				{
					style.chyq(baseStyle, null);
				}
			}
			WorkbookUtils.ApplyStyleFlags(style2, style, 1);
		}
		return style;
	}

	/// <summary>
	/// Context.asnv holds the body style that set the workbook DefaultStyle. The first table to run
	/// sets it and returns null. When asnn.aabd contains "Calibri", it also adds a black solid fill
	/// and thin white left, top and bottom borders, and returns that style. A later table returns
	/// its merged body style only when its BodyStyle code differs from the stored one, and null
	/// otherwise.
	/// </summary>
	private Aspose.Cells.Style ApplyDefaultStyle(ProtoRecord storage)
	{
		if (this.Context.asnv == null)
		{
			Aspose.Cells.Style style = this.MergeStyles(storage, this.BodyTextStyle, this.BodyStyle, null);
			if (this.Context.asnn.aabd != null && this.Context.asnn.aabd.Contains("Calibri"))
			{
				style.ForegroundColor = System.Drawing.Color.Black;
				style.Pattern = Aspose.Cells.BackgroundType.Solid;
				style.SetBorder(Aspose.Cells.BorderType.LeftBorder | Aspose.Cells.BorderType.TopBorder | Aspose.Cells.BorderType.BottomBorder, Aspose.Cells.CellBorderType.Thin, System.Drawing.Color.White);
				this.Context.asnf.DefaultStyle = style;
				this.Context.asnv = this.BodyStyle;
				this.Context.asnw = this.BodyTextStyle;
				return style;
			}
			this.Context.asnf.DefaultStyle = style;
			this.Context.asnv = this.BodyStyle;
			this.Context.asnw = this.BodyTextStyle;
		}
		else if (this.BodyStyle.Code != this.Context.asnv.Code)
		{
			return this.MergeStyles(storage, this.BodyTextStyle, this.BodyStyle, null);
		}
		return null;
	}

	internal int WriteTable(RangeInfo range, ProtoRecord source, int startRow, bool isFirstTable, int tableIndex, int mode)
	{
		// Set first, because ApplySheetSettings, the header styles, the row sizes and the row loop
		// all read them.
		this.CurrentRow = startRow;
		this.IsFirstTable = isFirstTable;
		// A missing table record throws CellsException instead of skipping the table.
		RecordReader4 reader = this.Context.asoj(range.bbyq.Code, RecordId.bsyz, source, true);
		if (reader == null)
		{
			throw new Aspose.Cells.CellsException(Aspose.Cells.ExceptionType.IO, "Can't find FRT.");
		}
		ProtoRecord storage = this.Context.asoi;
		// Must run before everything below, since every later step reads the fields it fills.
		this.ReadTableInfo(reader);
		// null when the workbook default already matches this table. The value then serves as the
		// base for the title, header, row and column styles.
		Aspose.Cells.Style style = this.ApplyDefaultStyle(storage);
		this.ApplySheetSettings(range, storage, style, tableIndex, mode);
		// Header styles come before ApplyFreezePanes because that call adds CurrentRow to
		// RowCount.
		if (this.Context.asof.PreserveTableName)
		{
			this.ApplyHeaderStyles(storage, style);
			this.ApplyFreezePanes(this.CurrentRow);
		}
		// The lists are loaded in this order. Each call returns the Context.asoi seen at its
		// start; the Label result goes to ReferenceResolver.Table, and the Trend result becomes
		// NoteStorage for GetChildSheet.
		this.LoadRecords(storage, this.TableInfo.boym, true);
		this.LoadRecords(storage, this.TableInfo.boyn, true);
		this.DataStorage = this.Context.asoi;
		this.LoadRecords(storage, this.TableInfo.boyo, true);
		this.LoadRecords(storage, this.TableInfo.boyp, true);
		this.LoadRecords(storage, this.TableInfo.boys, true);
		this.LoadRecords(storage, this.TableInfo.Font, true);
		this.LoadRecords(storage, this.TableInfo.Note, true);
		this.LoadRecords(storage, this.TableInfo.boyt, true);
		this.LoadRecords(storage, this.TableInfo.Axis, true);
		this.LoadRecords(storage, this.TableInfo.Grid, true);
		this.ReferenceResolver.Table = this.LoadRecords(storage, this.TableInfo.Label, true);
		this.LoadRecords(storage, this.TableInfo.Marker, true);
		this.NoteStorage = this.LoadRecords(storage, this.TableInfo.Trend, true);
		// boyl is read as column entries and each Items entry as row entries, both on the base
		// style.
		this.LoadRowColumnInfo(storage, this.TableInfo.boyl, false, true, style);
		foreach (PayloadMessage4 item in this.TableInfo.Items)
		{
			this.LoadRowColumnInfo(storage, item, true, true, style);
		}
		// Each boyr entry loads one block starting at row. rowSpan is the SortKey gap to the next
		// entry, and -1 for the last entry. A nonzero bkun moves row by bkun + 1. Otherwise the
		// gap is used when known, with bkur + 1 or ColumnEnd as the fallback. Example: keys 0 and
		// 5 with bkun 0 move row by 5 after the first block.
		int row = this.CurrentRow;
		for (int j = 0; j < this.TableInfo.boyr.Count; j++)
		{
			SortedEntry entry = this.TableInfo.boyr[j];
			int key = (int)entry.SortKey;
			int position = (int)entry.Position;
			int rowSpan = -1;
			if (j + 1 < this.TableInfo.boyr.Count)
			{
				rowSpan = (int)this.TableInfo.boyr[j + 1].SortKey - key;
			}
			PayloadMessage4 sheetData = this.TableInfo.ValueMap[position] as PayloadMessage4;
			SheetRecordLoader loader = null;
			loader = new SheetRecordLoader(this.TargetSheet, this, row);
			loader.Load(storage, sheetData, true);
			if (loader.bkun == 0)
			{
				if (loader.bkur + 1 != loader.ColumnEnd)
				{
					if (rowSpan != -1)
					{
						row += rowSpan;
					}
					else
					{
						row += loader.bkur + 1;
					}
				}
				else if (rowSpan != -1)
				{
					row += rowSpan;
				}
				else
				{
					row += loader.ColumnEnd;
				}
			}
			else
			{
				row += loader.bkun + 1;
			}
		}
		// Borders and hidden rows and columns are applied after every block is written.
		if (this.SortState != null)
		{
			new BorderReader(this).ReadBorders(this.SortState, storage);
		}
		if (this.HiddenItemsData != null)
		{
			this.ApplyHiddenRowsAndColumns(this.HiddenItemsData.Code, RecordId.bsza, storage, true);
		}
		// The caller can place its next table at this row.
		return row;
	}

	/// <summary>
	/// Matches the ids listed in ListDefinition against the ids TableLayout reads, and hides the
	/// row or column at each matching position. Rows shift down by one when a title row was written
	/// (ShowTableName with PreserveTableName), and columns never shift. Without a ListDefinition
	/// nothing is hidden, but the record is still read, and a missing record still throws.
	/// </summary>
	private void ApplyHiddenRowsAndColumns(int code, RecordId recordId, ProtoRecord storage, bool required)
	{
		RecordReader4 reader = this.Context.asoj(code, recordId, storage, true);
		if (reader == null)
		{
			throw new Aspose.Cells.CellsException(Aspose.Cells.ExceptionType.IO, "Can't find FRT.");
		}
		TableLayout layout = new TableLayout(this.FirstColumn, this.FirstRow);
		layout.bjsp(reader);
		int hiddenRowCount = 0;
		int hiddenColumnCount = 0;
		if (this.ListDefinition != null)
		{
			hiddenRowCount = this.ListDefinition.bcta.pdk.byds.Count;
			hiddenColumnCount = this.ListDefinition.bcta.pdj.byds.Count;
		}
		if (hiddenRowCount != 0)
		{
			for (int j = 0; j < hiddenRowCount; j++)
			{
				for (int k = 0; k < layout.bjsm.Count; k++)
				{
					if (this.ListDefinition.bcta.pdk.byds[j].bpeg.Equals(layout.bjsm[k]))
					{
						if (this.ShowTableName && this.Context.asof.PreserveTableName)
						{
							this.TargetSheet.Cells.Rows[(int)layout.bjso[k] + 1].IsHidden = true;
						}
						else
						{
							this.TargetSheet.Cells.Rows[(int)layout.bjso[k]].IsHidden = true;
						}
					}
				}
			}
		}
		if (hiddenColumnCount != 0)
		{
			for (int m = 0; m < hiddenColumnCount; m++)
			{
				ProtoMessage column = this.ListDefinition.bcta.pdj.byds[m];
				for (int l = 0; l < layout.bjsl.Count; l++)
				{
					if (column.bpeg.Equals(layout.bjsl[l]))
					{
						this.TargetSheet.Cells.Columns[(int)layout.bjsn[l]].IsHidden = true;
					}
				}
			}
		}
	}

	/// <summary>
	/// Reads tokens until kind 0. Each kind-2 entry goes to ReadRowColumnEntry, and other kinds are
	/// skipped by their payload.
	/// </summary>
	private void LoadRowColumnInfo(ProtoRecord storage, PayloadMessage4 data, bool isRow, bool required, Aspose.Cells.Style baseStyle)
	{
		if (data == null)
		{
			return;
		}
		RecordReader4 reader = this.Context.asoj(data.Code, RecordId.bszc, storage, true);
		while (true)
		{
			ParseToken token = reader.bqyr();
			switch (token.Kind)
			{
			case 0:
				return;
			case 2:
				this.ReadRowColumnEntry(reader, isRow, baseStyle);
				break;
			default:
				reader.bqyq(token.Payload);
				break;
			}
		}
	}

	/// <summary>
	/// Collects the index (kind 1), size (kind 2) and hidden value (kind 3) until the end token,
	/// then applies them once. Rows are offset by CurrentRow, while columns use the index as it is.
	/// size stays -1 when absent and applies only when positive, and hidden must be exactly 1. A
	/// column size goes through ToEmuFromScale at CellsHelper.DPI before ccvm. Kinds 5 and 6 are
	/// read and discarded.
	/// </summary>
	private void ReadRowColumnEntry(RecordReader4 reader, bool isRow, Aspose.Cells.Style baseStyle)
	{
		int index = 0;
		float size = -1f;
		int hidden = 0;
		reader.bqzm();
		while (true)
		{
			ParseToken token = reader.bqyr();
			switch (token.Kind)
			{
			case 0:
				if (isRow)
				{
					Aspose.Cells.Row row = this.TargetSheet.Cells.Rows[index + this.CurrentRow];
					if (size > 0f)
					{
						row.Height = size;
					}
					if (hidden == 1)
					{
						row.IsHidden = true;
					}
				}
				else
				{
					Aspose.Cells.Column column = this.TargetSheet.Cells.Columns[index];
					if (size > 0f)
					{
						column.ccvm(UnitConverter3.ToEmuFromScale((double)size, Aspose.Cells.CellsHelper.DPI));
					}
					if (hidden == 1)
					{
						column.IsHidden = true;
					}
				}
				return;
			case 1:
				index = reader.bqyx();
				break;
			case 2:
				size = reader.bqyu();
				break;
			case 3:
				hidden = reader.bqyx();
				break;
			case 5:
				PayloadMessage4.Read(reader);
				break;
			case 6:
				PayloadMessage4.Read(reader);
				break;
			default:
				reader.bqyq(token.Payload);
				break;
			}
		}
	}

	/// <summary>
	/// Accepts a record with id bszb or bsyx and returns null, without throwing, when the data or
	/// the record is missing. Kind 1 starts a new Record from bqzh, kind 3 lets the current Record
	/// read its body, and a kind 3 before any kind 1 is skipped. The result is Context.asoi as
	/// captured before parsing.
	/// </summary>
	private ProtoRecord LoadRecords(ProtoRecord storage, PayloadMessage4 data, bool required)
	{
		if (data == null)
		{
			return null;
		}
		RecordReader4 reader = this.Context.asoj(data.Code, new RecordId[]
		{
			RecordId.bszb,
			RecordId.bsyx
		}, storage, true);
		if (reader == null)
		{
			return null;
		}
		ProtoRecord result = this.Context.asoi;
		Record record = null;
		while (true)
		{
			ParseToken token = reader.bqyr();
			switch (token.Kind)
			{
			case 0:
				return result;
			case 1:
				record = Record.Create(reader.bqzh());
				break;
			case 2:
				reader.bqzd();
				break;
			case 3:
				if (record == null)
				{
					reader.bqyq(token.Payload);
				}
				else
				{
					record.ReadRecords(reader, this.Context, this);
				}
				break;
			default:
				reader.bqyq(token.Payload);
				break;
			}
		}
	}

	/// <summary>
	/// Fills fields by token kind and skips unknown kinds by their payload, so the field of an
	/// absent token keeps its earlier value. Token 43 builds the sheet's UniqueId by wrapping the
	/// text it reads. Token 47 hands the reader to a ChartDataParser built on this builder.
	/// </summary>
	private void ReadTableInfo(RecordReader4 reader)
	{
		while (true)
		{
			ParseToken token = reader.bqyr();
			switch (token.Kind)
			{
			case 0:
				return;
			case 1:
				this.SourceName = reader.bqzb();
				break;
			case 3:
				this.TitleStyle = PayloadMessage4.Read(reader);
				break;
			case 4:
				this.TableInfo = ChartData.Parse(reader);
				break;
			case 6:
				this.FirstRow = reader.bqyx();
				break;
			case 7:
				this.FirstColumn = reader.bqyx();
				break;
			case 8:
				this.TableName = reader.bqzb();
				break;
			case 9:
				this.RowCount = reader.bqyx();
				break;
			case 10:
				this.HeaderColumnCount = reader.bqyx();
				break;
			case 11:
				this.FooterRowCount = reader.bqyx();
				break;
			case 12:
				this.FreezeHeaderRows = reader.bqza();
				break;
			case 13:
				this.FreezeHeaderColumns = reader.bqza();
				break;
			case 14:
				this.RowOptions = reader.bqyx();
				break;
			case 15:
				this.ColumnOptions = reader.bqyx();
				break;
			case 16:
				this.DefaultRowHeight = reader.bqyt();
				break;
			case 17:
				this.DefaultColumnWidth = reader.bqyt();
				break;
			case 18:
				this.BodyTextStyle = PayloadMessage4.Read(reader);
				break;
			case 19:
				this.HeaderRowStyle = PayloadMessage4.Read(reader);
				break;
			case 20:
				this.ColumnStyle = PayloadMessage4.Read(reader);
				break;
			case 21:
				this.FooterRowStyle = PayloadMessage4.Read(reader);
				break;
			case 22:
				this.ShowTableName = reader.bqza();
				break;
			case 24:
				this.BodyStyle = PayloadMessage4.Read(reader);
				break;
			case 25:
				this.HeaderRowTextStyle = PayloadMessage4.Read(reader);
				break;
			case 26:
				this.HeaderColumnTextStyle = PayloadMessage4.Read(reader);
				break;
			case 27:
				this.FooterRowTextStyle = PayloadMessage4.Read(reader);
				break;
			case 30:
				this.TableNameStyle = PayloadMessage4.Read(reader);
				break;
			case 34:
				this.HeaderFilterStyle = PayloadMessage4.Read(reader);
				break;
			case 35:
				this.AutoFilterStyle = PayloadMessage4.Read(reader);
				break;
			case 36:
				this.TableBorderStyle = PayloadMessage4.Read(reader);
				break;
			case 41:
				this.ModelId = reader.bqzd();
				break;
			case 42:
				this.OwnerId = reader.bqzd();
				break;
			case 43:
				this.TargetSheet.UniqueId = "btWorksheet_" + reader.bqzb() + "_wswId_";
				break;
			case 46:
				this.HiddenItemsData = PayloadMessage4.Read(reader);
				break;
			case 47:
				new ChartDataParser(this).Read(reader);
				break;
			case 49:
				this.SortState = PayloadMessage4.Read(reader);
				break;
			case 70:
			{
				ListTableDefinition definition = new ListTableDefinition();
				this.ListDefinition = definition.bctb(reader);
				break;
			}
			default:
				reader.bqyq(token.Payload);
				break;
			}
		}
	}
}
