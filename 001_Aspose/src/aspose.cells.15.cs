/*
 * Holds several small internal types: a measured text-run box, sheet and value holders, a
 * delimited-text exporter, row-format state, a block-cipher wrapper and a labelled list of CSS
 * declarations. Most of the logic is in TextExporter. Its constructor resolves the text save
 * options and, when a cell handler is in use, registers handler-aware collections on the workbook.
 * Close then picks which sheets to write and calls ExportSheet for each. ExportSheet fixes the
 * cell area to export, sets up the worksheet's access cache and hands the shared reader and cells
 * fields to WriteCells, which streams one delimited line per row.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;

/// <summary>
/// Size metrics for one rich text run; the two shorter constructors leave Height, Descent and
/// Spacing at zero, and the single-argument one also leaves Width and Ascent at zero.
/// </summary>
internal sealed class SpacedBox
{
	internal RichTextRun Run;
	internal float Width;
	internal float Height;
	internal float Ascent;
	internal float Descent;
	internal float Spacing;
	internal SpacedBox(RichTextRun run, float width, float height, float ascent, float descent, float spacing)
	{
		Run = run;
		Width = width;
		Height = height;
		Spacing = spacing;
		Ascent = ascent;
		Descent = descent;
	}
	internal SpacedBox(RichTextRun run, float width, float ascent)
	{
		Run = run;
		Width = width;
		Ascent = ascent;
	}
	internal SpacedBox(RichTextRun run)
	{
		Run = run;
		Width = 0f;
		Ascent = 0f;
	}
}

/// <summary>
/// Keeps the owner passed at construction; GetOwner returns that same reference and nothing here
/// changes it.
/// </summary>
internal abstract class ContainerElement : FlagOperand
{
	private readonly CipherSuite owner;

	internal ContainerElement(bool flag, CipherSuite owner) : base(flag)
	{
		this.owner = owner;
	}

	public CipherSuite GetOwner()
	{
		return owner;
	}
}

internal sealed class SheetContext
{
	[FieldFlag]
	internal Aspose.Cells.Workbook Book;
	[FieldFlag]
	internal Aspose.Cells.Worksheet Sheet;
	[FieldFlag]
	internal Aspose.Cells.Cells Cells;
	public SheetContext()
	{
	}
	public Aspose.Cells.Workbook GetBook()
	{
		return Book;
	}
	public Aspose.Cells.Worksheet GetSheet()
	{
		return Sheet;
	}
	/// <summary>
	/// Ignores both arguments, so every filter is accepted.
	/// </summary>
	public bool Accepts(CellFilter2 filter, bool flag)
	{
		return true;
	}
}

internal sealed class TypedValue
{
	internal string Text;
	internal ColumnKey Key;
	internal DataCategory Category;
	/// <summary>
	/// Checks the text against a fixed sequence of table strings and the first match sets Key; null
	/// text or text matching none of them leaves Key as Unknown.
	/// </summary>
	internal TypedValue(string text, DataCategory category)
	{
		Text = text;
		Category = category;
		Key = ColumnKey.Unknown;
		if (text == null)
		{
			return;
		}
		if (text == StringTable.Get(-300958256))
		{
			Key = ColumnKey.Key0;
		}
		else if (text == StringTable.Get(-300958397))
		{
			Key = ColumnKey.Key1;
		}
		else if (text == StringTable.Get(-300958281))
		{
			Key = ColumnKey.Key11;
		}
		else if (text == StringTable.Get(-301272455))
		{
			Key = ColumnKey.Key3;
		}
		else if (text == StringTable.Get(-300961053))
		{
			Key = ColumnKey.Key4;
		}
		else if (text == StringTable.Get(-300961065))
		{
			Key = ColumnKey.Key14;
		}
		else if (text == StringTable.Get(-300958649))
		{
			Key = ColumnKey.Key9;
		}
		else if (text == StringTable.Get(-301086839))
		{
			Key = ColumnKey.Key10;
		}
		else if (text == StringTable.Get(-300958410))
		{
			Key = ColumnKey.Key2;
		}
		else if (text == StringTable.Get(-300961110))
		{
			Key = ColumnKey.Key8;
		}
		else if (text == StringTable.Get(-300961127))
		{
			Key = ColumnKey.Key6;
		}
		else if (text == StringTable.Get(-300961137))
		{
			Key = ColumnKey.Key5;
		}
		else if (text == StringTable.Get(-300961027))
		{
			Key = ColumnKey.Key7;
		}
		else if (text == StringTable.Get(-300958304))
		{
			Key = ColumnKey.Key12;
		}
		else if (text == StringTable.Get(-300958213))
		{
			Key = ColumnKey.Key13;
		}
	}
	internal TypedValue(string text, ColumnKey key, DataCategory category)
	{
		Text = text;
		Key = key;
		Category = category;
	}
	/// <summary>
	/// Null or empty text gives Date, the seven one-letter codes map directly, and two table
	/// strings give Special and Null; any other text falls back to Shared, so "b" gives Boolean and
	/// "x" gives Shared.
	/// </summary>
	internal static DataCategory ParseCategory(string text)
	{
		if (string.IsNullOrEmpty(text))
		{
			return DataCategory.Date;
		}
		switch (text)
		{
			case "a":
				return DataCategory.Array;
			case "b":
				return DataCategory.Boolean;
			case "d":
				return DataCategory.Date;
			case "e":
				return DataCategory.Error;
			case "i":
				return DataCategory.Inline;
			case "r":
				return DataCategory.Reference;
			case "s":
				return DataCategory.Shared;
		}
		if (text == StringTable.Get(-301116620))
		{
			return DataCategory.Special;
		}
		if (text == StringTable.Get(-300961085))
		{
			return DataCategory.Null;
		}
		return DataCategory.Shared;
	}
	/// <summary>
	/// Special and Null are written with the same table strings that ParseCategory accepts for
	/// them, so those two values survive a format-then-parse round trip; values not listed get the
	/// same string as Shared.
	/// </summary>
	internal static string FormatCategory(DataCategory category)
	{
		switch (category)
		{
			case DataCategory.Date:
				return StringTable.Get(-301457252);
			case DataCategory.Inline:
				return StringTable.Get(-301453147);
			case DataCategory.Boolean:
				return StringTable.Get(-301371544);
			case DataCategory.Error:
				return StringTable.Get(-301416139);
			case DataCategory.Shared:
				return StringTable.Get(-301457276);
			case DataCategory.Reference:
				return StringTable.Get(-301432573);
			case DataCategory.Array:
				return StringTable.Get(-301288514);
			case DataCategory.Special:
				return StringTable.Get(-301116620);
			case DataCategory.Null:
				return StringTable.Get(-300961085);
			default:
				return StringTable.Get(-301457276);
		}
	}
}

/// <summary>
/// Writes worksheets as delimited text. ExportSheet fills the reader, exportArea and cells fields,
/// and WriteCells then reads them.
/// </summary>
internal sealed class TextExporter : IStreamFinalizer, IDisposable, ICountable
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[FieldFlag]
	private Aspose.Cells.Workbook workbook;
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[FieldFlag]
	internal Aspose.Cells.TxtSaveOptions saveOptions;
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal readonly bool hasCellHandler;
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private readonly bool onlyFirstSheet;
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private readonly Aspose.Cells.FileFormatType fileFormat;
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal readonly SheetReaderContext readerContext;
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal ISheetReader reader;
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal Aspose.Cells.CellArea exportArea;
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal Aspose.Cells.Cells cells;
	internal TextExporter(Aspose.Cells.Workbook ws, Aspose.Cells.SaveOptions so)
	{
		workbook = ws;
		Aspose.Cells.TxtSaveOptions li = Aspose.Cells.TxtSaveOptions.Create(ws.Settings, so.SaveFormat, so);
		saveOptions = li;
		exportArea = li.ExportArea;
		fileFormat = Aspose.Cells.FileFormatUtil.ToFileFormatType(li.SaveFormat, Aspose.Cells.FileFormatType.Csv);
		// Bit 1 of the format flags for this file format limits output to the first worksheet, and
		// Close then ignores ExportAllSheets.
		onlyFirstSheet = (ws.Context.GetFormatFlags(8, fileFormat) & 1) != 0;
		// The handler path is used only when a handler is set and the workbook context supports
		// it; otherwise readerContext stays null and ExportSheet works out the area itself.
		if (li.CellHandler != null && workbook.Context.SupportsCellHandler())
		{
			hasCellHandler = true;
			Aspose.Cells.WorksheetCollection worksheets = ws.Worksheets;
			WorksheetRefRemapper remapper = new WorksheetRefRemapper(ws, Aspose.Cells.SaveFormat.Csv);
			readerContext = new SheetReaderContext(remapper, li.CellHandler);
			// DisplayStyle formatting registers a style table built on the reader context; any
			// other strategy registers one that works from the remapper.
			if (li.FormatStrategy == Aspose.Cells.CellValueFormatStrategy.DisplayStyle)
			{
				worksheets.Register((StyleTable)new CommentsDrawing(readerContext));
			}
			else
			{
				worksheets.Register((StyleTable)new RawValueFilter(remapper));
			}
			worksheets.Register((IItemCollection)new SheetNameRegistry(readerContext));
			// An unknown area is widened to the whole sheet grid, rows 0 to 1048575 and columns 0
			// to 16383, so the handler sees every cell.
			if (exportArea.IsUnknown())
			{
				exportArea = Aspose.Cells.CellArea.CreateCellArea(0, 0, 1048575, 16383);
			}
		}
		else
		{
			hasCellHandler = false;
			readerContext = null;
		}
	}
	public int Count
	{
		get
		{
			return 16777233;
		}
	}
	/// <summary>
	/// Dispose and Finish both drop the workbook and options references, so Close must run before
	/// either of them.
	/// </summary>
	public void Dispose()
	{
		workbook = null;
		saveOptions = null;
	}
	public void Finish()
	{
		workbook = null;
		saveOptions = null;
	}
	/// <summary>
	/// Exactly one of three routes runs: the first sheet only, every sheet in index order, or just
	/// the active sheet.
	/// </summary>
	public void Close(Stream stm)
	{
		if (onlyFirstSheet)
		{
			this.ExportSheet(stm, workbook.Worksheets[0].Cells, true);
			return;
		}
		Aspose.Cells.WorksheetCollection worksheets = workbook.Worksheets;
		if (saveOptions.ExportAllSheets)
		{
			// i holds the last index, so isLast is true only on the final sheet; a workbook with
			// no sheets writes nothing.
			for (int i = worksheets.Count - 1, j = 0; j <= i; j++)
			{
				this.ExportSheet(stm, worksheets[j].Cells, j == i);
			}
			return;
		}
		this.ExportSheet(stm, worksheets[worksheets.ActiveSheetIndex].Cells, true);
	}
	/// <summary>
	/// A new cursor is built for each sheet, so WriteCells always starts reading at that sheet's
	/// first row.
	/// </summary>
	private void ExportSheet(Stream stm, Aspose.Cells.Cells sheetCells, bool isLast)
	{
		cells = sheetCells;
		reader = new CellCursor2(sheetCells.Worksheet);
		Aspose.Cells.TxtSaveOptions tso;
		Aspose.Cells.WorksheetCollection worksheets = sheetCells.GetWorksheets();
		tso = saveOptions;
		if (hasCellHandler)
		{
			// When the handler declines the sheet, the method returns before anything is written
			// or flushed.
			if (!tso.CellHandler.StartSheet(sheetCells.Worksheet.Index))
			{
				return;
			}
		}
		else if (tso.ExportArea.IsUnknown())
		{
			// i and j track the first and last rows with content and l and h the lowest and
			// highest columns; l starts at 16384, one past the last column index, so any real
			// column lowers it.
			int i = -1, j = -1, l = 16384, h = -1;
			if (sheetCells.Columns.Count > 0)
			{
				// Columns with a custom style widen the column range even when they hold no cells.
				foreach (Aspose.Cells.Column column in sheetCells.Columns)
				{
					if (column.HasCustomStyle)
					{
						h = column.Index;
						if (l > h)
						{
							l = h;
						}
					}
				}
			}
			bool hiddenDefault = sheetCells.IsDefaultRowHidden;
			bool changedDefault = sheetCells.IsDefaultRowHeightMatched;
			int heightDefault = sheetCells.GetStandardHeight();
			ISheetReader rowReader = new RowReader(sheetCells.Worksheet);
			BorderStyles info = new BorderStyles();
			while (true)
			{
				TreeNode rm = rowReader.Format();
				if (rm == null)
				{
					break;
				}
				bool hasContent;
				BorderStyles rowInfo = rm.ResolveKey(info, 27);
				// A row counts as content when its style index is above 15 or its hidden flag,
				// height-match flag or height differs from the sheet defaults.
				hasContent = rowInfo.StyleIndex > 15 || rowInfo.IsHidden() != hiddenDefault || rowInfo.IsHeightMatched() != changedDefault || rowInfo.Height != heightDefault;
				int rowStyleIndex = rowInfo.StyleIndex;
				while (true)
				{
					CellRecord4 colR = rowReader.Value();
					if (colR == null)
					{
						break;
					}
					// Blank cells that have no style, or only repeat the row's style, neither mark
					// the row as content nor widen the column range.
					if (colR.Kind == ValueKind5.Blank)
					{
						if (colR.StyleIndex < 0)
						{
							continue;
						}
						if (colR.StyleIndex == rowStyleIndex)
						{
							continue;
						}
					}
					hasContent = true;
					if (colR.Column < l)
					{
						l = colR.Column;
					}
					if (colR.Column > h)
					{
						h = colR.Column;
					}
				}
				// The first content row sets both i and j, and each later content row moves only
				// j.
				if (hasContent)
				{
					if (i < 0)
					{
						i = rowInfo.RowIndex;
						j = i;
					}
					else
					{
						j = rowInfo.RowIndex;
					}
				}
			}
			if (h > -1)
			{
				// With trimming on, content in rows 3 to 7 and columns 2 to 4 gives area
				// (3,2)-(7,4); with trimming off the area is anchored at the origin, giving
				// (0,0)-(7,4).
				exportArea = tso.TrimLeadingBlankRowAndColumn
					? Aspose.Cells.CellArea.CreateCellArea(i, l, j, h)
					: Aspose.Cells.CellArea.CreateCellArea(0, 0, j, h);
			}
			else
			{
				// No column was ever seen, so the sheet exports as an empty area.
				exportArea = Aspose.Cells.CellArea.EmptyArea;
			}
		}
		else
		{
			exportArea = tso.ExportArea;
		}
		worksheets.GetWorkbook().Context.RegisterExporter(8, fileFormat, this);
		// The writer is only flushed at the end and never disposed, so stm stays open for the
		// later sheets that Close writes to it.
		StreamWriter itw1 = tso.UseDefaultEncoding ? new StreamWriter(stm) : new StreamWriter(stm, tso.Encoding);
		Aspose.Cells.Worksheet worksheet = sheetCells.Worksheet;
		// The cache options saved here are passed back in the finally block, so the cache is
		// closed even when WriteCells throws.
		Aspose.Cells.AccessCacheOptions previous = worksheet.CacheState.GetOptions();
		try
		{
			// Formula display caches formula values; otherwise a formatting strategy turns on
			// conditional-formatting caching, with display values added for DisplayStyle.
			if (worksheet.ShowFormulas)
			{
				worksheet.StartAccessCache(AccessFlags.Combine(AccessFlag.FormulaValues, CacheMode.None));
			}
			else if (tso.FormatStrategy != Aspose.Cells.CellValueFormatStrategy.None)
			{
				if (!worksheet.CacheState.HasMode(CacheMode.SkipDuplicateConditions))
				{
					// The row-limit style tracker and the skip-duplicate-conditions mode are set
					// only when the sheet is not already in that mode.
					sheetCells.StyleTracker = new RowLimit(sheetCells, 16383);
					worksheet.CacheState.SetOptions(AccessFlags.Combine(AccessFlag.None, CacheMode.SkipDuplicateConditions));
				}
				worksheet.StartAccessCache(AccessFlags.Combine(tso.FormatStrategy == Aspose.Cells.CellValueFormatStrategy.DisplayStyle ? AccessFlag.DisplayValues : AccessFlag.None, CacheMode.ConditionalFormatting));
			}
			this.WriteCells(itw1, sheetCells);
		}
		finally
		{
			worksheet.CloseAccessCache(~previous);
			// Remapping runs once, after the last sheet, and only on the handler path.
			if (isLast && hasCellHandler)
			{
				readerContext.workbookContext.Remap();
			}
		}
		itw1.Flush();
	}
	/// <summary>
	/// Emits rows in reader order. Gaps between rows become emptyLine, gaps between cells become
	/// keep, and each line ends with the same table string that emptyLine uses by default.
	/// </summary>
	private void WriteCells(StreamWriter itw, Aspose.Cells.Cells wsc)
	{
		string empty;
		Aspose.Cells.Workbook book = workbook;
		Aspose.Cells.TxtSaveOptions put = saveOptions;
		// onlyV sends values through their number formats; when it is false, the raw value's
		// ToString is written.
		bool onlyV = put.FormatStrategy != Aspose.Cells.CellValueFormatStrategy.None;
		Aspose.Cells.WorkbookSettings settings = book.Settings;
		ChartFormat formats = settings.GetFormats();
		FormatContext formatContext = formats.GetContext();
		bool fhide = !wsc.Worksheet.DisplayZeros;
		bool fshowformula = wsc.Worksheet.ShowFormulas;
		string separator = put.SeparatorString;
		string keep;
		// keep is the text written for each skipped column; with Always quoting it carries the
		// closing text of an empty quoted field before the separator.
		if (put.QuoteType == Aspose.Cells.TxtValueQuoteType.Always)
		{
			keep = StringTable.Get(-301352354) + separator;
		}
		else
		{
			keep = separator;
		}
		// With an empty separator, Normal quoting wraps every non-empty value.
		bool noSeparator = separator.Length == 0;
		bool singleSepLen = false;
		char sepChar = ',';
		if (!noSeparator)
		{
			singleSepLen = separator.Length == 1;
			sepChar = separator[0];
		}
		bool fCacheCellForExportCells = put.CellHandler != null && book.Context.SupportsCellHandler();
		// trim1 drops leading blank rows once, on the first row read; trim2 drops trailing
		// separator padding on each row.
		bool trim1 = fCacheCellForExportCells && put.TrimLeadingBlankRowAndColumn && put.ExportArea.IsUnknown();
		bool trim2 = put.TrimTailingBlankCells || (fCacheCellForExportCells && put.ExportArea.IsUnknown());
		Aspose.Cells.TxtValueQuoteType quoteType = put.QuoteType;
		char[] chars = null;
		// chars lists the characters that force quotes in Normal mode; a single-character
		// separator is added unless it is already covered, and a longer separator is searched for
		// as a whole string at the quoting step.
		if ((!noSeparator) && (quoteType == Aspose.Cells.TxtValueQuoteType.Normal))
		{
			if (singleSepLen)
			{
				switch (sepChar)
				{
					case '\n':
					case '\r':
					case '"':
						chars = new char[] { '"', '\r', '\n' };
						break;
					case '\\':
						chars = new char[] { '"', '\r', '\n', '\\' };
						break;
					default:
						chars = new char[] { '"', '\r', '\n', sepChar };
						break;
				}
			}
			else
			{
				chars = new char[] { '"', '\r', '\n' };
			}
		}
		Aspose.Cells.CellArea ca = exportArea;
		int i = ca.StartRow;
		int elementIndex = ca.StartColumn;
		int j = elementIndex;
		int elementCount = ca.EndColumn;
		string emptyLine = StringTable.Get(-301352363);
		// When padding is kept, a blank row becomes keep repeated EndColumn minus StartColumn
		// times plus the terminator; for columns 0 to 3 with keep "," that gives ",,," and then
		// the terminator.
		if (!(fCacheCellForExportCells && trim2))
		{
			if (elementCount > elementIndex && put.KeepSeparatorsForBlankRow && (keep.Length > 0))
			{
				System.Text.StringBuilder sb = new System.Text.StringBuilder((keep.Length * (elementCount - elementIndex + 1)) + 2);
				for (int l = elementIndex; l < elementCount; l++)
				{
					sb.Append(keep);
				}
				if (quoteType == Aspose.Cells.TxtValueQuoteType.Always)
				{
					sb.Append(StringTable.Get(-301352354));
				}
				sb.Append(StringTable.Get(-301352363));
				emptyLine = sb.ToString();
			}
		}
		StyleTable palettes = wsc.GetWorksheets().GetStyleTable();
		Aspose.Cells.Style styleFindRowCell = null;
		bool hadStyleFindRowCell = false;
		{
			BorderStyles lflg = new BorderStyles();
			ISheetReader wdfr = reader;
			while (true)
			{
				TreeNode row = wdfr.Format();
				if (row == null)
				{
					break;
				}
				int rowIndex;
				// A styled row (index above 15) supplies the style for its cells whose own style
				// index is below 15.
				if (onlyV)
				{
					BorderStyles rowInfo = row.ResolveKey(lflg, 19);
					rowIndex = rowInfo.RowIndex;
					if (rowInfo.HasStyle() && rowInfo.StyleIndex > 15)
					{
						styleFindRowCell = palettes.GetStyle(rowInfo.StyleIndex);
						hadStyleFindRowCell = true;
					}
					else
					{
						hadStyleFindRowCell = false;
					}
				}
				else
				{
					rowIndex = row.GetDepth();
				}
				// Trimming starts counting at the first row actually read, so no empty lines are
				// written above it.
				if (trim1)
				{
					trim1 = false;
					i = rowIndex;
				}
				else if (i < rowIndex)
				{
					// Skipped rows each become one emptyLine; with i 2 and rowIndex 5, three lines
					// are written.
					do
					{
						itw.Write(emptyLine);
						i++;
					} while (i != rowIndex);
				}
				i++;
				// j is the next column to be written on this row, so a row with only blank cells
				// leaves it at elementIndex.
				j = elementIndex;
				while (true)
				{
					CellRecord4 colR = wdfr.Value();
					if (colR == null)
					{
						break;
					}
					if (colR.Kind != ValueKind5.Blank)
					{
						// With elementIndex 0 and values in columns 0 and 3, the second value
						// writes a separator and then keep for columns 1 and 2, giving "v0,,,v3".
						if (j > elementIndex)
						{
							itw.Write(separator);
						}
						if (colR.Column > j)
						{
							do
							{
								itw.Write(keep);
								j++;
							} while (j != colR.Column);
						}
						j++;
						empty = null;
						// With formulas shown, formula cells write their formula text and other
						// cells their text form.
						if (fshowformula)
						{
							if (colR.Kind == ValueKind5.Formula)
							{
								empty = wdfr.Cell().GetFormula();
							}
							else
							{
								empty = colR.GetText(true, settings);
							}
						}
						else
						{
							// The value resolved here picks the type code for formatting; zeros
							// become empty text when the sheet hides zeros, and error values use
							// the globalization error strings.
							CellRecord4 cell = colR.GetResolved(false);
							TypeCode tc = TypeCode.String;
							switch (cell.Kind)
							{
								case ValueKind5.Blank:
									empty = string.Empty;
									break;
								case ValueKind5.String:
									tc = TypeCode.String;
									break;
								case ValueKind5.Integer:
									if (fhide && (int)cell.Value == 0)
									{
										empty = string.Empty;
									}
									else
									{
										tc = TypeCode.Int32;
									}
									break;
								case ValueKind5.Error:
									empty = settings.GlobalizationSettings.GetErrorValueString(cell.GetError());
									break;
								case ValueKind5.FormulaError:
									empty = settings.GlobalizationSettings.GetErrorValueString(cell.GetErrorType(wsc));
									break;
								case ValueKind5.Number:
									if (fhide && DoubleFormatter.IsZero((double)cell.Value))
									{
										empty = string.Empty;
									}
									else
									{
										tc = TypeCode.Double;
									}
									break;
								case ValueKind5.Boolean:
									tc = TypeCode.Boolean;
									break;
							}
							if (empty == null)
							{
								if (onlyV)
								{
									Aspose.Cells.Style style;
									// Cell style indexes below 15 fall back to the row style if
									// there is one, else to the column's style.
									if (colR.StyleIndex < 15)
									{
										if (hadStyleFindRowCell)
										{
											style = styleFindRowCell;
										}
										else
										{
											style = palettes.GetStyle(wsc.ColumnStyles.GetStyleIndex(colR.Column));
										}
									}
									else
									{
										style = palettes.GetStyle(colR.StyleIndex);
									}
									// A value the formatter cannot convert is written as a fixed
									// table string instead of its formatted text.
									ConvertedValue nf = formats.GetFormatter(style).Convert(formatContext, tc, cell.Value);
									if (nf.IsValid())
									{
										empty = nf.ToText(0, true);
										if (put.KeepQuotePrefix && style.QuotePrefix)
										{
											empty = StringTable.Get(-301356183) + empty;
										}
									}
									else
									{
										empty = StringTable.Get(-301352372);
									}
								}
								else
								{
									empty = cell.Value.ToString();
								}
							}
						}
						bool useQt = false;
						// Always quotes every value; Normal quotes non-empty values that contain a
						// listed character or the separator; Minimum quotes values that start with
						// a quote or contain a newline or the separator.
						switch (quoteType)
						{
							case Aspose.Cells.TxtValueQuoteType.Always:
								useQt = true;
								break;
							case Aspose.Cells.TxtValueQuoteType.Normal:
								if (empty.Length >= 1)
								{
									if (noSeparator || empty.IndexOfAny(chars) > -1 || (!singleSepLen && empty.IndexOf(separator) > -1))
									{
										useQt = true;
									}
								}
								break;
							case Aspose.Cells.TxtValueQuoteType.Minimum:
								if (empty.Length > 0)
								{
									useQt = (empty[0] == '\"');
									if (!useQt)
									{
										useQt = (empty.IndexOf('\n') > -1);
										if (!useQt)
										{
											useQt = (empty.IndexOf(separator) > -1);
										}
									}
								}
								break;
						}
						if (useQt)
						{
							// Every occurrence of the wrapping string inside the value is replaced
							// before that string is added at both ends.
							string s1 = empty.Replace(StringTable.Get(-301352431), StringTable.Get(-301352354));
							s1 = StringTable.Get(-301352431) + s1 + StringTable.Get(-301352431);
							itw.Write(s1);
						}
						else
						{
							itw.Write(empty);
						}
					}
				}
				// A row with no written value is output as emptyLine, the same as a missing row.
				if (j == elementIndex)
				{
					itw.Write(emptyLine);
					continue;
				}
				// Without trimming, a row that stops early is padded to EndColumn; with EndColumn
				// 3 and the last value in column 1, this writes a separator and one keep.
				if (!trim2 && j <= elementCount)
				{
					itw.Write(separator);
					for (; j < elementCount; j++)
					{
						itw.Write(keep);
					}
					if (quoteType == Aspose.Cells.TxtValueQuoteType.Always)
					{
						itw.Write(StringTable.Get(-301352354));
					}
				}
				itw.Write(StringTable.Get(-301352363));
			}
		}
	}
}

/// <summary>
/// Describes a run of rows, FirstRowIndex to LastRowIndex, that share one row format.
/// </summary>
internal sealed class RowState
{
	internal int FirstRowIndex;
	internal int LastRowIndex;
	internal RowFormat Format;
	internal byte OutlineLevel;
	internal Aspose.Cells.Row Row;
	internal int StyleKind;
	internal int ExtraIndex;
	internal bool HasFormatChange;
	internal bool Collapsed;
	internal bool HasCustomHeight;
	internal RowState(int rowIndex)
	{
		FirstRowIndex = rowIndex;
		LastRowIndex = rowIndex;
	}
	/// <summary>
	/// Copies every property except the row range, so the receiver keeps its own indexes.
	/// </summary>
	internal void CopyFrom(RowState other)
	{
		Format = other.Format;
		OutlineLevel = other.OutlineLevel;
		Row = other.Row;
		StyleKind = other.StyleKind;
		ExtraIndex = other.ExtraIndex;
		HasFormatChange = other.HasFormatChange;
		Collapsed = other.Collapsed;
		HasCustomHeight = other.HasCustomHeight;
	}
	/// <summary>
	/// Returns null for a row with no custom height, no format change, no extra index and style
	/// kind 0; an extra value of -1 or 15 counts as none.
	/// </summary>
	internal static RowState CreateFrom(BookContext context, Aspose.Cells.RowCollection rows, TreeNode node, RowFormat format)
	{
		bool customHeight = node.GetSize() != 0;
		bool formatChanged = format != null && context.DefaultFormat.GetId() != format.GetId();
		int extra = node.GetSize2();
		byte styleKind = (byte)BorderStyles.GetStyleKind(node.GetFlags());
		bool hasExtra = extra != -1 && !(extra == 15);
		if (customHeight | formatChanged | hasExtra || styleKind != 0)
		{
			return new RowState(node.GetDepth()) { Row = new Aspose.Cells.Row(context.Worksheet, rows, node, false), Format = format, StyleKind = styleKind, ExtraIndex = hasExtra ? extra : -1, HasFormatChange = formatChanged, HasCustomHeight = customHeight };
		}
		return null;
	}
	/// <summary>
	/// The next row can extend this run only when it starts at LastRowIndex + 1, neither row has a
	/// custom height, outline level, style kind and extra index all match, and either both have a
	/// format change with the same format id or neither has one.
	/// </summary>
	internal bool IsContinuation(BookContext context, RowState next)
	{
		if (next == null)
		{
			return false;
		}
		if (HasCustomHeight)
		{
			return false;
		}
		if (next.HasCustomHeight)
		{
			return false;
		}
		if (LastRowIndex + 1 != next.FirstRowIndex)
		{
			return false;
		}
		if (OutlineLevel != next.OutlineLevel)
		{
			return false;
		}
		if (StyleKind != next.StyleKind)
		{
			return false;
		}
		if (ExtraIndex != next.ExtraIndex)
		{
			return false;
		}
		if (HasFormatChange)
		{
			if (next.HasFormatChange)
			{
				if (Format.GetId() != next.Format.GetId())
				{
					return false;
				}
			}
			else
			{
				return false;
			}
		}
		else if (next.HasFormatChange)
		{
			return false;
		}
		return true;
	}
}

/// <summary>
/// Passes everything to the codec: ProcessBlock decodes the input bytes into a BigInteger, computes
/// on it, and serializes the result.
/// </summary>
internal sealed class CipherWrapper : CipherBase5
{
	private readonly IBigIntegerCodec codec;
	public CipherWrapper() : this(new DefaultCipher())
	{
	}
	public CipherWrapper(IBigIntegerCodec codec)
	{
		this.codec = codec;
	}
	public string AlgorithmName
	{
		get
		{
			return StringTable.Get(-301978963);
		}
	}
	public void Initialize(bool forEncryption, CipherParameters parameters)
	{
		codec.Configure(forEncryption, parameters);
	}
	public int Offset()
	{
		return codec.Size();
	}
	public int Length()
	{
		return codec.Length();
	}
	public byte[] ProcessBlock(byte[] input, int offset, int length)
	{
		Org.BouncyCastle.Math.BigInteger value = codec.Decode(input, offset, length);
		Org.BouncyCastle.Math.BigInteger result = codec.Compute(value);
		return codec.Serialize(result);
	}
}

/// <summary>
/// The declaration list is created on first use, so GetEntries never returns null and AddEntry
/// appends duplicates without checking.
/// </summary>
internal sealed class LabelGroup
{
	private System.Collections.Generic.List<CssDeclaration> entries;
	private string label;
	public LabelGroup()
	{
	}
	public LabelGroup(string c)
	{
		label = c;
	}
	internal System.Collections.Generic.List<CssDeclaration> EnsureEntries()
	{
		if (entries == null)
		{
			entries = new System.Collections.Generic.List<CssDeclaration>();
		}
		return entries;
	}
	public void AddEntry(string c, string e)
	{
		CssDeclaration g = new CssDeclaration(c, e);
		EnsureEntries().Add(g);
	}
	public string GetLabel()
	{
		return label;
	}
	public void SetLabel(string c)
	{
		label = c;
	}
	public System.Collections.Generic.List<CssDeclaration> GetEntries()
	{
		return EnsureEntries();
	}
}
