/*
 * Prepares a workbook for saving by walking every cell of every worksheet. WorkbookStyleOptimizer
 * remaps style indices after unused styles are trimmed. It also rewrites shared-string indices,
 * merging unresolved entries with the cell's font and turning other values into strings on sheets
 * that preserve strings, and it derives per-row border marks from per-style border flags. The
 * constructor picks from the save format which of these jobs run, NeedsRewrite reports whether any
 * does, and RewriteWorksheets performs them, keeping the current row, cell and flag state in
 * fields shared by BeginRow, ProcessCell and EndRow before compacting the shared strings and
 * patching changed indices in a second pass. The other types are small: a pivot-area record
 * encoder, an equality base keyed on a parameter object, a pentagon arrow shape, a
 * required-plus-one-tagged-operand sequence, a flag and reference holder, and a collection of
 * bullet formats keyed by record type.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.CompilerServices;
using Aspose.Cells;
using Aspose.Cells.Pivot;

/// <summary>
/// The constructor already changes the workbook (style trimming, defined-name text), and
/// RewriteWorksheets changes cells in place, so an instance serves a single save.
/// </summary>
internal sealed class WorkbookStyleOptimizer : IMatcher
{
	/// <summary>
	/// Last valid 0-based row index for the save format; used to decide whether the final row of a
	/// sheet may take a lower border mark.
	/// </summary>
	private readonly int maxRow;

	/// <summary>
	/// Column count of the target grid; a row whose size equals this is treated as fully populated
	/// in BeginRow.
	/// </summary>
	private readonly int columnCount;

	[FieldFlag]
	private readonly Workbook workbook;

	[FieldFlag]
	private readonly StyleCollection2 styles;

	private readonly SaveFormat saveFormat;

	[FieldFlag]
	private readonly ReferenceTable sharedStrings;

	/// <summary>
	/// True when the styles supplied a border-flag table; it turns on the row and column mapping
	/// and the row marks.
	/// </summary>
	private readonly bool hasBorderFlags;

	/// <summary>
	/// Set only when the first border-flag entry is zero; it enables per-cell flag accumulation.
	/// </summary>
	private readonly bool scanCells;

	/// <summary>
	/// Border flags of the fallback style after Expand; they seed each sheet's flags.
	/// </summary>
	private readonly int defaultFlags;

	/// <summary>
	/// One flag byte per style index; an index at or past its length is logged and not applied.
	/// </summary>
	private readonly byte[] borderFlags;

	private readonly bool remapStyles;

	/// <summary>
	/// Old-to-new style index table; entry 0 is also the threshold, and only indices strictly
	/// greater than styleMap[0] are looked up.
	/// </summary>
	private readonly int[] styleMap;

	private readonly int styleMapStart;

	private readonly bool rewriteStrings;

	/// <summary>
	/// Per shared-string reference counts gathered in the first pass and handed to CopyFrom. The
	/// array is sized once in the constructor, so entries appended later are not counted.
	/// </summary>
	private readonly int[] stringUsage;

	/// <summary>
	/// Redirect from a shared-string index to its replacement. It starts as the identity and is
	/// updated when a cell's text is replaced, so later cells with the same index reuse that
	/// replacement. CopyFrom reallocates and refills it during compaction.
	/// </summary>
	private int[] stringMap;

	[FieldFlag]
	private Cells cells;

	private bool preserveString;

	private bool noRowFlags;

	private bool noColumnFlags;

	/// <summary>
	/// Row being processed; compared by reference in Matches to detect the start of a new row.
	/// </summary>
	private TreeNode row;

	/// <summary>
	/// Reusable buffer passed to ReadValueAt, so reading a cell does not allocate a record.
	/// </summary>
	private readonly CellRecord4 record = new CellRecord4();

	/// <summary>
	/// Row finished just before the current one within a run of consecutive rows; it is null after
	/// a gap or at the start of a sheet.
	/// </summary>
	private TreeNode previousRow;

	/// <summary>
	/// Cursor position of the current row or cell, shared by the walking code and ProcessCell.
	/// </summary>
	private int position;

	/// <summary>
	/// Style index of the current row, -1 when it has none; it is computed lazily while
	/// rowStyleUnknown is true.
	/// </summary>
	private int rowStyle;

	private bool rowStyleUnknown = true;

	/// <summary>
	/// Border bits of the current row (values 1, 2, 4, 8); they are shifted left by two when the
	/// next consecutive row starts.
	/// </summary>
	private int currentFlags;

	/// <summary>
	/// Index of the current row; -1 before the first row of a sheet.
	/// </summary>
	private int rowIndex;

	/// <summary>
	/// Style resolved for the current cell; -1 until it is read or resolved.
	/// </summary>
	private int cellStyle;

	/// <summary>
	/// Passed to every Merge call, so fonts resolved for one cell can be reused for others.
	/// </summary>
	private Hashtable fontCache;

	internal WorkbookStyleOptimizer(Workbook book, SaveOptions options)
	{
		workbook = book;
		bool hasStyles;
		WorksheetCollection worksheets = book.Worksheets;
		// Styles are kept only when IsExpandable() holds; without them there is no trimming,
		// remapping or border scanning.
		if (worksheets.GetStyles().IsExpandable())
		{
			hasStyles = true;
			styles = (StyleCollection2)(object)book.Worksheets.GetStyles();
		}
		else
		{
			hasStyles = false;
			styles = null;
		}
		bool hasStrings;
		// The shared-string table is kept, and string rewriting stays a candidate, only when
		// IsEmpty() returns true.
		if (worksheets.SharedStrings.IsEmpty())
		{
			hasStrings = true;
			sharedStrings = (ReferenceTable)(object)worksheets.SharedStrings;
		}
		else
		{
			hasStrings = false;
			sharedStrings = null;
		}
		fontCache = new Hashtable();
		// The defaults are the last row and column indices of the xlsx grid (1,048,576 rows,
		// 16,384 columns); Excel97To2003 narrows them to 65,536 rows and 256 columns.
		int lastRow = 1048575;
		int lastColumn = 16383;
		saveFormat = options.SaveFormat;
		bool checkBorders = false;
		bool trimStyles = false;
		switch (saveFormat)
		{
		case SaveFormat.Xlsx:
		case SaveFormat.Xlsm:
		case SaveFormat.Xltx:
		case SaveFormat.Xltm:
		case SaveFormat.Xlsb:
			if (hasStyles)
			{
				checkBorders = true;
				// Trimming counts only if RemoveUnusedStyles reports that it removed at least one
				// style.
				trimStyles = styles.RemoveUnusedStyles(options.GetStyleTrimLevel(), (TrimMode)1) > 0;
			}
			foreach (Name name in worksheets.NameList)
			{
				if (name.GetText() != null)
				{
					// Replaces the control character U+0015 in defined-name text with an
					// underscore.
					name.SetText(name.GetText().Replace('\u0015', '_'));
				}
			}
			foreach (Worksheet sheet in worksheets)
			{
				BlockRange formulas = sheet.Cells.SharedFormulas;
				if (formulas.Count > 0)
				{
					int index = formulas.FindIndex(formulas.Count >> 1);
					if (index > -1)
					{
						FormulaCell formula = formulas[index];
						byte[] data = formula.Data;
						byte[] trimmed = new byte[data.Length - 7];
						Buffer.BlockCopy(data, 7, trimmed, 0, trimmed.Length);
						formula.Data = trimmed;
					}
				}
			}
			break;
		case SaveFormat.Excel97To2003:
			lastRow = 65535;
			lastColumn = 255;
			if (hasStyles)
			{
				checkBorders = true;
				trimStyles = styles.RemoveUnusedStyles(options.GetStyleTrimLevel(), (TrimMode)1) > 0;
			}
			break;
		case SaveFormat.Csv:
		case SaveFormat.Tsv:
		case SaveFormat.Pdf:
		case SaveFormat.Xps:
		case SaveFormat.Tiff:
		case SaveFormat.Svg:
		case SaveFormat.Dif:
		case SaveFormat.Pcl:
		case SaveFormat.Ofd:
			// Text, image and fixed-layout outputs never rewrite shared strings, and they leave
			// styles untrimmed.
			hasStrings = false;
			break;
		case SaveFormat.Html:
		case SaveFormat.MHtml:
			break;
		// Other formats trim whenever styles exist, without calling RemoveUnusedStyles, and they
		// never check borders.
		default:
			if (hasStyles)
			{
				trimStyles = true;
			}
			break;
		}
		maxRow = lastRow;
		columnCount = lastColumn + 1;
		// When the table needs no compaction, rewriting is still needed if any sheet preserves
		// strings, because ProcessCell turns that sheet's non-string values into shared strings.
		if (hasStrings && !sharedStrings.NeedsCompaction())
		{
			hasStrings = false;
			int sheetIndex = book.Worksheets.Count - 1;
			while (sheetIndex > -1)
			{
				if (book.Worksheets[sheetIndex].Cells.PreserveString)
				{
					hasStrings = true;
					break;
				}
				sheetIndex--;
			}
		}
		if (hasStrings)
		{
			rewriteStrings = true;
			// Usage counts start at zero and the map starts as the identity, so index i maps to i
			// until a replacement is recorded.
			stringUsage = new int[sharedStrings.Count()];
			stringMap = new int[stringUsage.Length];
			for (int j = 0; j < stringMap.Length; j++)
			{
				stringMap[j] = j;
			}
		}
		else
		{
			rewriteStrings = false;
			stringUsage = null;
		}
		if (trimStyles)
		{
			// RemapStyleIndices may return null, in which case nothing is remapped and 32768
			// serves only as an unused threshold.
			styleMap = styles.RemapStyleIndices();
			if (styleMap != null)
			{
				remapStyles = true;
				styleMapStart = styleMap[0];
			}
			else
			{
				remapStyles = false;
				styleMapStart = 32768;
			}
		}
		else
		{
			styleMap = null;
			styleMapStart = 32768;
			remapStyles = false;
		}
		if (checkBorders)
		{
			borderFlags = styles.GetBorderFlagsArray();
			if (borderFlags != null)
			{
				hasBorderFlags = true;
				// If style 0 has no border flags, per-cell scanning is enabled and the defaults
				// come from style 15, the same index ResolveCellStyle falls back to.
				byte first = borderFlags[0];
				if (first == 0)
				{
					scanCells = true;
					first = borderFlags[15];
				}
				// Example: a fallback byte of 1 becomes defaultFlags 13, and a byte of 4 becomes
				// 7.
				defaultFlags = Expand(first);
			}
			else
			{
				hasBorderFlags = false;
				defaultFlags = 0;
			}
		}
		else
		{
			borderFlags = null;
			hasBorderFlags = false;
			defaultFlags = 0;
		}
	}

	/// <summary>
	/// True when any job (string rewrite, border marking, style remap) is active; in exactly the
	/// opposite case RewriteWorksheets returns null without touching cells.
	/// </summary>
	public bool NeedsRewrite()
	{
		if (!rewriteStrings && !hasBorderFlags)
		{
			return remapStyles;
		}
		return true;
	}

	/// <summary>
	/// Callback form of the per-cell walk. A change of node starts a new row through BeginRow, then
	/// the cell at index is processed. It never calls EndRow and always returns false, so it is
	/// used only for its side effects.
	/// </summary>
	public bool Matches(TreeNode node, int index)
	{
		if (row != node)
		{
			row = node;
			BeginRow();
		}
		position = index;
		ProcessCell();
		return false;
	}

	/// <summary>
	/// Returns null when no job is active. Otherwise it returns the remapper recording which sheets
	/// received row or column border flags, which is null if none did.
	/// </summary>
	internal WorksheetRefRemapper RewriteWorksheets()
	{
		WorksheetRefRemapper result = null;
		if (!rewriteStrings && !remapStyles)
		{
			if (!hasBorderFlags)
			{
				return null;
			}
		}
		// Sheets are processed from last to first. The per-sheet fields are reset here, so cells
		// and flags from one sheet do not carry into the next.
		for (int sheetIndex = workbook.Worksheets.Count - 1; sheetIndex > -1; sheetIndex--)
		{
			cells = workbook.Worksheets[sheetIndex].Cells;
			preserveString = cells.PreserveString;
			if (hasBorderFlags)
			{
				// Both no-flag states start from the default style; CheckColumn clears them when a
				// column style carries the matching bits.
				noRowFlags = (defaultFlags & 3) == 0;
				noColumnFlags = (defaultFlags & 0xC) == 0;
				currentFlags = defaultFlags;
			}
			// Column styles are remapped before any row is read, so the column fallback in
			// ResolveCellStyle already sees new indices; the template column is included.
			if (remapStyles || scanCells)
			{
				Aspose.Cells.ColumnCollection columns = cells.Columns;
				if (columns.TemplateColumn != null)
				{
					CheckColumn(columns.TemplateColumn);
				}
				for (int columnIndex = columns.Count - 1; columnIndex > -1; columnIndex--)
				{
					CheckColumn(columns.GetColumnByIndex(columnIndex));
				}
			}
			if (hasBorderFlags)
			{
				if (!noRowFlags)
				{
					// The remapper is created lazily on the first sheet that needs it, and each
					// mapping flag set is created once and reused for later sheets.
					if (result == null)
					{
						result = new WorksheetRefRemapper(workbook, saveFormat);
						result.RowMapping = FlagSet2.Create(result.SheetCount);
					}
					else if (result.RowMapping == null)
					{
						result.RowMapping = FlagSet2.Create(result.SheetCount);
					}
					result.RowMapping[sheetIndex] = true;
				}
				if (!noColumnFlags)
				{
					if (result == null)
					{
						result = new WorksheetRefRemapper(workbook, saveFormat);
						result.ColumnMapping = FlagSet2.Create(result.SheetCount);
					}
					else if (result.ColumnMapping == null)
					{
						result.ColumnMapping = FlagSet2.Create(result.SheetCount);
					}
					result.ColumnMapping[sheetIndex] = true;
				}
			}
			if (rewriteStrings || hasBorderFlags)
			{
				// A fresh context (-1, -1) is installed before cells are rewritten.
				cells.ActiveRange = new ActiveRangeContext(cells, -1, -1);
			}
			CellCollection rows = cells.GetRows();
			IPositionCursor rowCursor = rows.GetSegment();
			// rowIndex -1 makes the first row fail the consecutive-row test in BeginRow, so its
			// flags are reset.
			rowIndex = -1;
			previousRow = null;
			// Position() yields the next occupied position and a negative value when exhausted;
			// the inner loop walks the cells of each row the same way.
			while (true)
			{
				position = rowCursor.Position();
				if (position < 0)
				{
					break;
				}
				row = rows.GetNode(position, true);
				BeginRow();
				if (row.GetSize() > 0)
				{
					IPositionCursor cellCursor = row.GetSegment();
					while (true)
					{
						position = cellCursor.Position();
						if (position < 0)
						{
							break;
						}
						ProcessCell();
					}
				}
				// EndRow runs for empty rows too, so row marks and previousRow stay in step.
				EndRow();
			}
			if (hasBorderFlags)
			{
				cells.RefreshRows();
				// The last row's lower mark is set here because no following row exists to set it.
				// This needs bit 2 absent, bit 1 in the default flags, and the row inside the grid
				// (0 to maxRow-1).
				if ((currentFlags & 2) == 0 && (defaultFlags & 1) != 0 && rowIndex > -1 && rowIndex < maxRow)
				{
					previousRow.SetMark(BorderStyles.WithLower(previousRow.GetMark(), true));
				}
			}
			else if (rewriteStrings)
			{
				cells.RefreshRows();
			}
		}
		if (!rewriteStrings)
		{
			return result;
		}
		// Merge and Convert can append entries, so the map is resized to the current count before
		// CopyFrom refills it.
		if (sharedStrings.Count() != stringMap.Length)
		{
			stringMap = new int[sharedStrings.Count()];
		}
		// The result serves as a countdown of cell references to patch: each rewritten index
		// decrements it, and the second pass stops at zero.
		int remaining = sharedStrings.CopyFrom(stringUsage, stringMap, null);
		if (remaining > 0)
		{
			for (int sheetIndex = workbook.Worksheets.Count - 1; sheetIndex > -1; sheetIndex--)
			{
				cells = workbook.Worksheets[sheetIndex].Cells;
				CellCollection rows = cells.GetRows();
				IPositionCursor rowCursor = rows.GetSegment();
				while (true)
				{
					int index = rowCursor.Position();
					if (index < 0)
					{
						break;
					}
					TreeNode node = rows.GetNode(index, true);
					// Rows that are empty, or for which IsAtEnd() is true, are skipped; the first
					// pass writes text objects into such rows with SetValue rather than an index.
					if (node.GetSize() <= 0 || node.IsAtEnd())
					{
						continue;
					}
					IPositionCursor cellCursor = node.GetSegment();
					while (true)
					{
						index = cellCursor.Position();
						if (index < 0)
						{
							break;
						}
						if (node.GetColumn(index) == ValueKind5.Number)
						{
							int stringIndex = node.GetLevel(index);
							// Only indices whose map entry differs are rewritten. The break leaves
							// the cell loop, and the check below then leaves the row loop.
							if (stringIndex != stringMap[stringIndex])
							{
								node.SetLevel(index, stringMap[stringIndex]);
								remaining--;
								if (remaining == 0)
								{
									break;
								}
							}
						}
					}
					if (remaining == 0)
					{
						break;
					}
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Remaps a column's style when it is above the threshold. With border flags active, a style
	/// carrying bit 1 or 4 clears noRowFlags, and one carrying bit 2 or 8 clears noColumnFlags; for
	/// example, flags 4 clear only noRowFlags. Indices beyond the table are only logged.
	/// </summary>
	private void CheckColumn(Column column)
	{
		int styleIndex = column.GetStyleIndex();
		if (remapStyles && styleIndex > styleMapStart)
		{
			styleIndex = styleMap[styleIndex];
			column.SetStyleIndex(styleIndex);
		}
		if (!hasBorderFlags || styleIndex <= -1)
		{
			return;
		}
		if (styleIndex < borderFlags.Length)
		{
			int flags = Expand(borderFlags[styleIndex]);
			if (noRowFlags)
			{
				noRowFlags = (flags & 5) == 0;
			}
			if (noColumnFlags)
			{
				noColumnFlags = (flags & 0xA) == 0;
			}
		}
		else if (ExceptionFormatter.ShouldLog())
		{
			ExceptionFormatter.LogMessage(StringTable.GetString(-301370495) + NumberFormatter.ToText(column.Index) + StringTable.GetString(-301370381) + NumberFormatter.ToText(styleIndex) + StringTable.GetString(-301370385) + NumberFormatter.ToText(borderFlags.Length) + StringTable.GetString(-301355198));
		}
	}

	/// <summary>
	/// Resets the per-row style state and, when scanning, advances the border flags for the new
	/// row; it must run before any ProcessCell for that row.
	/// </summary>
	private void BeginRow()
	{
		rowStyle = -1;
		rowStyleUnknown = true;
		if (remapStyles)
		{
			// With remapping, the row's style is read eagerly through GetSize2 and stored remapped
			// through Truncate; otherwise it is looked up lazily only if needed.
			rowStyle = row.GetSize2();
			rowStyleUnknown = false;
			if (rowStyle > styleMapStart)
			{
				rowStyle = styleMap[rowStyle];
				row.Truncate(rowStyle);
			}
		}
		if (!scanCells)
		{
			return;
		}
		// A row that does not directly follow the previous one (the first row or one after a gap)
		// resets the flags, while a consecutive row inherits them by shifting.
		if (row.GetDepth() != rowIndex + 1)
		{
			rowIndex = row.GetDepth();
			previousRow = null;
			if (defaultFlags != 0)
			{
				// A row whose size equals columnCount inherits nothing, because its own cells
				// supply the flags.
				if (row.GetSize() == columnCount)
				{
					currentFlags = 0;
				}
				else
				{
					// Otherwise only default bits 4 and 8 are kept, so defaultFlags 7 gives 4; if
					// the default has bit 1 but not bit 4 and the row is not row 0, both 4 and 8
					// are set.
					currentFlags = defaultFlags;
					currentFlags &= 0xC;
					if ((defaultFlags & 4) == 0 && rowIndex > 0 && (defaultFlags & 1) != 0)
					{
						currentFlags |= 12;
					}
				}
			}
			else
			{
				currentFlags = 0;
			}
		}
		else
		{
			rowIndex++;
			// Example: previous flags 3 become 12, so the previous row's bits 1 and 2 act as this
			// row's bits 4 and 8.
			currentFlags <<= 2;
		}
		// When all four bits are already set, the row style cannot add anything, so its lookup is
		// skipped.
		if ((currentFlags & 0xF) == 15)
		{
			return;
		}
		if (rowStyleUnknown)
		{
			rowStyle = Aspose.Cells.Row.GetRowStyle(row);
			rowStyleUnknown = false;
		}
		// A row without a style contributes the flags of style 15; a style past the table is only
		// logged.
		if (rowStyle < 0)
		{
			AddFlags(15);
		}
		else if (rowStyle < borderFlags.Length)
		{
			AddFlags(rowStyle);
		}
		else if (ExceptionFormatter.ShouldLog())
		{
			ExceptionFormatter.LogMessage(StringTable.GetString(-301370420) + NumberFormatter.ToText(rowIndex) + StringTable.GetString(-301370381) + NumberFormatter.ToText(rowStyle) + StringTable.GetString(-301370385) + NumberFormatter.ToText(borderFlags.Length) + StringTable.GetString(-301355198));
		}
	}

	/// <summary>
	/// Applies the accumulated flags to row marks. Bit 8 sets the lower mark on the preceding row
	/// unless IsSet reports it already set, and bits 4 and 2 set the current row's upper and lower
	/// marks. The cleared mark is written back only when bit 4 or 2 is present; the row then
	/// becomes previousRow.
	/// </summary>
	private void EndRow()
	{
		if (!hasBorderFlags)
		{
			return;
		}
		byte mark;
		if ((currentFlags & 8) != 0 && previousRow != null)
		{
			previousRow.GetCount();
			mark = previousRow.GetMark();
			if (!BorderStyles.IsSet(mark))
			{
				previousRow.SetMark(BorderStyles.WithLower(mark, true));
				row.GetCount();
			}
		}
		mark = BorderStyles.ClearFlags(row.GetMark());
		if ((currentFlags & 6) != 0)
		{
			mark = BorderStyles.WithUpper(mark, (currentFlags & 4) != 0);
			mark = BorderStyles.WithLower(mark, (currentFlags & 2) != 0);
			row.SetMark(mark);
		}
		previousRow = row;
	}

	/// <summary>
	/// Without string rewriting, only the style is touched. Otherwise shared-string cells are
	/// redirected through stringMap, inline string kinds get style handling only, and other values
	/// become shared strings when the sheet preserves strings.
	/// </summary>
	private void ProcessCell()
	{
		cellStyle = -1;
		if (rewriteStrings)
		{
			ValueKind5 kind = row.GetColumn(position);
			switch (kind)
			{
			// Cells of kind Number hold a shared-string index (read with GetLevel); the full
			// record is read only when style work is needed.
			case ValueKind5.Number:
			{
				CellRecord4 current = null;
				bool styleChanged = false;
				int index;
				if (remapStyles || scanCells)
				{
					current = row.ReadValueAt(position, record, 7);
					cellStyle = current.StyleIndex;
					if (remapStyles && cellStyle > styleMapStart)
					{
						cellStyle = styleMap[cellStyle];
						current.StyleIndex = cellStyle;
						styleChanged = true;
					}
					if (scanCells && (currentFlags & 0xF) != 15)
					{
						if (cellStyle < 0)
						{
							ResolveCellStyle(current.Column);
						}
						if (cellStyle < borderFlags.Length)
						{
							AddFlags(cellStyle);
						}
						else if (ExceptionFormatter.ShouldLog())
						{
							ExceptionFormatter.LogMessage(StringTable.GetString(-301370567) + NumberFormatter.ToText(rowIndex) + StringTable.GetString(-301353964) + NumberFormatter.ToText(current.Column) + StringTable.GetString(-301370381) + NumberFormatter.ToText(cellStyle) + StringTable.GetString(-301370385) + NumberFormatter.ToText(borderFlags.Length) + StringTable.GetString(-301355198));
						}
					}
					// The text index comes from the record's CellText when a value object is
					// present, otherwise from the stored index.
					if (current.Value != null)
					{
						index = ((CellText)current.Value).Extra;
					}
					else
					{
						index = row.GetLevel(position);
					}
				}
				else
				{
					index = row.GetLevel(position);
				}
				// stringMap chains earlier replacements: if index 5 was already replaced by entry
				// 120, Items[120] is read directly and is not merged a second time.
				CellText next = sharedStrings.Items[stringMap[index]];
				// An unresolved entry is merged with the font of the cell's effective style,
				// falling back from cell to row to column to style 15, which yields a new entry.
				if (next.IsFormula())
				{
					CellData2 data = (CellData2)(object)next;
					if (!data.IsResolved())
					{
						if (current == null)
						{
							cellStyle = row.IndexOf(position);
						}
						if (cellStyle < 0)
						{
							if (rowStyleUnknown)
							{
								rowStyle = Aspose.Cells.Row.GetRowStyle(row);
								rowStyleUnknown = false;
							}
							if (rowStyle < 0)
							{
								cellStyle = cells.GetColumnStyleIndex(current?.Column ?? row.FindPosition(position));
								if (cellStyle < 0)
								{
									cellStyle = 15;
								}
							}
							else
							{
								cellStyle = rowStyle;
							}
						}
						next = sharedStrings.Merge(data, styles[cellStyle].Font, workbook.Worksheets, saveFormat, fontCache);
					}
				}
				// The write-back depends on row storage. A pending style change writes value and
				// style together (mode 6), rows with IsAtEnd() receive the text object, and other
				// rows receive the new index.
				if (next.Extra != index)
				{
					if (styleChanged)
					{
						current.Value = next;
						row.WriteValueAt(position, current, 6);
						styleChanged = false;
					}
					else if (row.IsAtEnd())
					{
						if (current != null)
						{
							current.Value = next;
						}
						else
						{
							record.Kind = ValueKind5.Number;
							record.Value = next;
							row.SetValue(position, record);
						}
					}
					else
					{
						row.SetLevel(position, next.Extra);
					}
					stringMap[index] = next.Extra;
				}
				// A remapped style that was not written together with the value is stored on its
				// own with SetLink.
				if (styleChanged)
				{
					row.SetLink(position, current.StyleIndex);
				}
				// Entries appended after construction lie beyond stringUsage and are not counted.
				if (next.Extra < stringUsage.Length)
				{
					stringUsage[next.Extra]++;
				}
				break;
			}
			// Inline string kinds keep their value; only style handling applies.
			case ValueKind5.RawString:
			case ValueKind5.EncodedString:
				ProcessStyleOnly();
				break;
			default:
			{
				// On sheets that preserve strings, any other value is replaced by a shared string
				// holding its text formatted with the cell's style.
				if (!preserveString)
				{
					ProcessStyleOnly();
					break;
				}
				bool styleChanged = false;
				CellRecord4 current = row.ReadValueAt(position, record, 7);
				cellStyle = current.StyleIndex;
				if (cellStyle < 0)
				{
					ResolveCellStyle(current.Column);
				}
				else if (remapStyles && cellStyle > styleMapStart)
				{
					cellStyle = styleMap[cellStyle];
					current.StyleIndex = cellStyle;
					styleChanged = true;
				}
				if (scanCells && (currentFlags & 0xF) != 15)
				{
					if (cellStyle < borderFlags.Length)
					{
						AddFlags(cellStyle);
					}
					else if (ExceptionFormatter.ShouldLog())
					{
						ExceptionFormatter.LogMessage(StringTable.GetString(-301370567) + NumberFormatter.ToText(rowIndex) + StringTable.GetString(-301353964) + NumberFormatter.ToText(current.Column) + StringTable.GetString(-301370381) + NumberFormatter.ToText(cellStyle) + StringTable.GetString(-301370385) + NumberFormatter.ToText(borderFlags.Length) + StringTable.GetString(-301355198));
					}
				}
				Style style = styles[cellStyle];
				// Convert finds or adds the formatted text in the shared table, and its usage is
				// counted.
				CellText text = sharedStrings.Convert(Cell.GetStringValue(cells, style, current));
				if (text.Extra < stringUsage.Length)
				{
					stringUsage[text.Extra]++;
				}
				// A shared-formula cell loses its formula, so its entry is removed from the
				// sheet's shared formulas by key.
				if (current.Kind == ValueKind5.SharedFormula)
				{
					cells.SharedFormulas.Remove(((FormulaCell)current.Value).Key);
				}
				current.Kind = ValueKind5.Number;
				current.Value = text;
				if (styleChanged)
				{
					row.WriteValueAt(position, current, 6);
				}
				else
				{
					row.SetValue(position, current);
				}
				break;
			}
			}
		}
		else
		{
			ProcessStyleOnly();
		}
	}

	/// <summary>
	/// Fallback for a cell without its own style: the row's style, else the column's, else style
	/// 15. Example: with no row style and a column styled 40, the result is 40.
	/// </summary>
	private void ResolveCellStyle(int column)
	{
		if (rowStyleUnknown)
		{
			rowStyle = Aspose.Cells.Row.GetRowStyle(row);
			rowStyleUnknown = false;
		}
		if (rowStyle < 0)
		{
			cellStyle = cells.GetColumnStyleIndex(column);
			if (cellStyle < 0)
			{
				cellStyle = 15;
			}
		}
		else
		{
			cellStyle = rowStyle;
		}
	}

	/// <summary>
	/// When scanning, it reads only the style and column (mode 3), resolves or remaps the style and
	/// adds its border flags; otherwise it only remaps the stored index. It adds flags even when
	/// all four bits are set, which changes nothing since the operation is an OR.
	/// </summary>
	private void ProcessStyleOnly()
	{
		if (scanCells)
		{
			CellRecord4 current = row.ReadValueAt(position, record, 3);
			cellStyle = current.StyleIndex;
			if (cellStyle < 0)
			{
				ResolveCellStyle(current.Column);
			}
			else if (remapStyles && cellStyle > styleMapStart)
			{
				cellStyle = styleMap[cellStyle];
				row.SetLink(position, cellStyle);
			}
			if (cellStyle < borderFlags.Length)
			{
				AddFlags(cellStyle);
			}
			else if (ExceptionFormatter.ShouldLog())
			{
				ExceptionFormatter.LogMessage(StringTable.GetString(-301370567) + NumberFormatter.ToText(rowIndex) + StringTable.GetString(-301353964) + NumberFormatter.ToText(current.Column) + StringTable.GetString(-301370381) + NumberFormatter.ToText(cellStyle) + StringTable.GetString(-301370385) + NumberFormatter.ToText(borderFlags.Length) + StringTable.GetString(-301355198));
			}
		}
		else if (remapStyles)
		{
			cellStyle = row.IndexOf(position);
			if (cellStyle > styleMapStart)
			{
				cellStyle = styleMap[cellStyle];
				row.SetLink(position, cellStyle);
			}
		}
	}

	/// <summary>
	/// ORs in the style's flag byte; callers check the index against borderFlags.Length first, and
	/// BeginRow passes 15 to use the fallback style's flags.
	/// </summary>
	private void AddFlags(int styleIndex)
	{
		currentFlags |= borderFlags[styleIndex];
	}

	/// <summary>
	/// Bit 1 implies bits 4 and 8; otherwise bit 4 implies bits 1 and 2. Example: 1 gives 13, 4
	/// gives 7, and 2 stays 2.
	/// </summary>
	private int Expand(int flags)
	{
		if ((flags & 1) != 0)
		{
			flags |= 12;
		}
		else if ((flags & 4) != 0)
		{
			flags |= 3;
		}
		return flags;
	}
}
/// <summary>
/// Encodes a PivotArea into an 8-byte record body of type 247, or a 24-byte body when the area has
/// offsets.
/// </summary>
internal sealed class PivotAreaSerializer : RecordBase
{
	internal PivotAreaSerializer(PivotArea area)
	{
		FillKeyBytes(area, false);
	}

	internal PivotAreaSerializer(PivotArea area, bool isDataZero)
	{
		FillKeyBytes(area, isDataZero);
	}

	internal void FillKeyBytes(PivotArea area, bool isDataZero)
	{
		RecordType = 247;
		int size = 8;
		if (area.HasOffset())
		{
			size += 16;
		}
		Data = new byte[size];
		// Bytes 0-3 hold the field: -1 when isDataZero is set or FieldIndex is 255, and -2 for
		// 254. Any other index writes only its low byte into byte 0, leaving bytes 1-3 zero.
		if (isDataZero)
		{
			Array.Copy(BitConverter.GetBytes(-1), 0, Data, 0, 4);
		}
		else if (area.FieldIndex == byte.MaxValue)
		{
			Array.Copy(BitConverter.GetBytes(-1), 0, Data, 0, 4);
		}
		else if (area.FieldIndex == 254)
		{
			Array.Copy(BitConverter.GetBytes(-2), 0, Data, 0, 4);
		}
		else
		{
			Array.Copy(BitConverter.GetBytes((short)area.FieldIndex), 0, Data, 0, 1);
		}
		Data[4] = (byte)area.RuleType;
		// Byte 5 packs eight booleans, from bit 0 (OnlyData) up to bit 7
		// (CollapsedLevelsAreSubtotals), in the order below.
		byte flags = 0;
		if (area.OnlyData)
		{
			flags = (byte)(flags | 1u);
		}
		if (area.OnlyLabel)
		{
			flags = (byte)(flags | 2u);
		}
		if (area.IsRowGrandIncluded)
		{
			flags = (byte)(flags | 4u);
		}
		if (area.IsColumnGrandIncluded)
		{
			flags = (byte)(flags | 8u);
		}
		if (area.IsCacheIndex())
		{
			flags = (byte)(flags | 0x10u);
		}
		if (area.IsOutline)
		{
			flags = (byte)(flags | 0x20u);
		}
		if (area.HasOffset())
		{
			flags = (byte)(flags | 0x40u);
		}
		if (area.CollapsedLevelsAreSubtotals())
		{
			flags = (byte)(flags | 0x80u);
		}
		Data[5] = flags;
		// Bytes 6-7 hold the axis type in the low 4 bits and the field position above it, in
		// BitConverter's byte order. Example: axis 2 at position 3 gives 2 + 48 = 50.
		Array.Copy(BitConverter.GetBytes((ushort)((byte)area.AxisType + (area.FieldPosition << 4))), 0, Data, 6, 2);
		if (area.HasOffset())
		{
			// Each offset takes one byte at the start of a 4-byte slot (8, 12, 16, 20); the rest
			// of each slot stays zero.
			Data[8] = area.FirstOffset;
			Data[12] = area.SecondOffset;
			Data[16] = area.ThirdOffset;
			Data[20] = area.FourthOffset;
		}
	}
}
/// <summary>
/// Adds a parameter object to FlagOperand's comparison: two keys are equal when their parameters
/// match under object.Equals (two nulls match) and FlagEquals holds.
/// </summary>
internal abstract class FormatKeyBase : FlagOperand
{
	private readonly DsaParameters2 parameters;

	protected FormatKeyBase(bool flag, DsaParameters2 parameters)
		: base(flag)
	{
		this.parameters = parameters;
	}

	public DsaParameters2 GetFormatKey()
	{
		return parameters;
	}

	public override bool Equals(object obj)
	{
		if (obj == this)
		{
			return true;
		}
		FormatKeyBase other = obj as FormatKeyBase;
		if (other == null)
		{
			return false;
		}
		return FormatKeyEquals(other);
	}

	protected bool FormatKeyEquals(FormatKeyBase other)
	{
		if (object.Equals(parameters, other.parameters))
		{
			return FlagEquals(other);
		}
		return false;
	}

	/// <summary>
	/// XORs the parameters' hash into the base hash; a null parameter leaves the base hash
	/// unchanged.
	/// </summary>
	public override int GetHashCode()
	{
		int hash = base.GetHashCode();
		if (parameters != null)
		{
			hash ^= parameters.GetHashCode();
		}
		return hash;
	}
}
/// <summary>
/// Draws a five-sided arrow: a rectangle whose point takes a fifth of the height, pointing down for
/// flip modes 1 and 4 and up for modes 2 and 3.
/// </summary>
internal sealed class ArrowPentagonShape : ShapeBase
{
	internal ArrowPentagonShape(RenderContext context, float left, float top, ShapeOptions2 options)
		: base(context, left, top, options)
	{
	}

	/// <summary>
	/// Other flip modes leave all five points at (0,0). Example: bounds (0,0,100,50) in mode 1 give
	/// (0,0), (100,0), (100,40), (50,50), (0,40).
	/// </summary>
	internal override GraphicsPath GetShapePath(RectangleF bounds)
	{
		float x = bounds.X;
		float y = bounds.Y;
		float width = bounds.Width;
		float height = bounds.Height;
		PointF[] points = new PointF[5];
		switch (ShapeInfo.FlipMode)
		{
		case 1:
		case 4:
			points[0] = new PointF(x, y);
			points[1] = new PointF(x + width, y);
			points[2] = new PointF(x + width, y + 0.8f * height);
			points[3] = new PointF(x + 0.5f * width, y + height);
			points[4] = new PointF(x, y + 0.8f * height);
			break;
		case 2:
		case 3:
			points[0] = new PointF(x, y + bounds.Height * 0.2f);
			points[1] = new PointF(x + width * 0.5f, y);
			points[2] = new PointF(x + width, y + 0.2f * height);
			points[3] = new PointF(x + width, y + height);
			points[4] = new PointF(x, y + height);
			break;
		}
		GraphicsPath graphicsPath = new GraphicsPath();
		graphicsPath.AddPolygon(points);
		return graphicsPath;
	}

	/// <summary>
	/// The body rectangle is computed first, and the flip transform is then applied using that
	/// rectangle.
	/// </summary>
	internal override void DrawShape(RectangleF bounds)
	{
		bounds = GetBodyBounds(bounds);
		ShapeGeometryHelper.ApplyFlipTransform(Context, bounds, ShapeInfo);
		base.DrawShape(bounds);
	}

	/// <summary>
	/// The body is the top 80% of the bounds, or the bottom 80% in modes 2 and 3. Example: y 10 and
	/// height 50 in mode 2 give y 20 and height 40.
	/// </summary>
	private RectangleF GetBodyBounds(RectangleF bounds)
	{
		float x = bounds.X;
		float y = bounds.Y;
		switch (ShapeInfo.FlipMode)
		{
		case 2:
		case 3:
			y = bounds.Y + bounds.Height * 0.2f;
			break;
		case 1:
		case 4:
			break;
		}
		return new RectangleF(x, y, bounds.Width, bounds.Height * 0.8f);
	}
}
internal sealed partial class EitherOperand : WritableContent
{
	/// <summary>
	/// Tag values accepted by the constructor.
	/// </summary>
	public static readonly int TagOne = 1;

	public static readonly int TagTwo = 2;

	private readonly FunctionWrapper requiredOperand;

	private readonly FunctionWrapper tagOneOperand;

	private readonly FunctionWrapper tagTwoOperand;

	/// <summary>
	/// Requires a non-null first operand and a non-null operand for exactly one tag. Any tag other
	/// than 1 or 2 throws ArgumentException, and the other tagged slot stays null.
	/// </summary>
	public EitherOperand(FunctionWrapper first, int tag, FunctionWrapper operand)
	{
		requiredOperand = first ?? throw new ArgumentNullException(StringTable.GetString(-301985827));
		if (operand == null)
		{
			throw new ArgumentNullException(StringTable.GetString(-301985846));
		}
		if (tag == 1)
		{
			tagOneOperand = operand;
			tagTwoOperand = null;
		}
		else
		{
			if (tag != 2)
			{
				throw new ArgumentException(StringTable.GetString(-301985849) + tag.ToString());
			}
			tagOneOperand = null;
			tagTwoOperand = operand;
		}
	}

	/// <summary>
	/// Null stays null and an existing instance is returned as is; anything else is first turned
	/// into a collection.
	/// </summary>
	public static EitherOperand FromObject(object value)
	{
		if (value == null)
		{
			return null;
		}
		if (value is EitherOperand result)
		{
			return result;
		}
		return new EitherOperand(Asn1Collection.FromObject(value));
	}

	/// <summary>
	/// FromFormula and FromFormulaArray differ only in calling FromStream or FromStreamOptional on
	/// the expression.
	/// </summary>
	public static EitherOperand FromFormula(CellRangeExpression expression, bool explicitly)
	{
		return new EitherOperand(Asn1Collection.FromStream(expression, explicitly));
	}

	public static EitherOperand FromFormulaArray(CellRangeExpression expression, bool explicitly)
	{
		return new EitherOperand(Asn1Collection.FromStreamOptional(expression, explicitly));
	}

	public FunctionWrapper GetRequiredOperand()
	{
		return requiredOperand;
	}

	public FunctionWrapper GetTagTwoOperand()
	{
		return tagTwoOperand;
	}

	public FunctionWrapper GetTagOneOperand()
	{
		return tagOneOperand;
	}

	/// <summary>
	/// Builds a three-slot sequence: the required operand, then the tag-1 and tag-2 operands added
	/// under tags 1 and 2 with false as the first argument.
	/// </summary>
	public override BinaryObject Open()
	{
		Asn1Vector vector = new Asn1Vector(3);
		vector.Add(requiredOperand);
		vector.Add(false, 1, tagOneOperand);
		vector.Add(false, 2, tagTwoOperand);
		return new DerSequence(vector);
	}
}
/// <summary>
/// Holds a flag byte, a name, two references and two reference arrays; GetKind always returns 0.
/// </summary>
internal sealed class FlaggedRecord : ByteProvider
{
	private byte flags;

	private RecordRef primary;

	private string name;

	private RecordRef secondary;

	/// <summary>
	/// Item arrays start empty rather than null.
	/// </summary>
	private RecordRef[] primaryItems = new RecordRef[0];

	private RecordRef[] secondaryItems = new RecordRef[0];

	[System.Runtime.CompilerServices.SpecialName]
	public override byte GetKind()
	{
		return 0;
	}

	public FlaggedRecord()
	{
	}

	public byte GetFlags()
	{
		return flags;
	}

	public void SetFlags(byte value)
	{
		flags = value;
	}

	/// <summary>
	/// Tests bit 0 of the flag byte; HasFlagTwo tests bit 1.
	/// </summary>
	public bool HasFlagOne()
	{
		return (GetFlags() & 1) != 0;
	}

	public bool HasFlagTwo()
	{
		return (GetFlags() & 2) != 0;
	}

	public RecordRef GetPrimary()
	{
		return primary;
	}

	public void SetPrimary(RecordRef value)
	{
		primary = value;
	}

	public string GetName()
	{
		return name;
	}

	public void SetName(string value)
	{
		name = value;
	}

	public RecordRef[] GetPrimaryItems()
	{
		return primaryItems;
	}

	public void SetPrimaryItems(RecordRef[] value)
	{
		primaryItems = value;
	}

	public RecordRef[] GetSecondaryItems()
	{
		return secondaryItems;
	}

	public void SetSecondaryItems(RecordRef[] value)
	{
		secondaryItems = value;
	}

	public RecordRef GetSecondary()
	{
		return secondary;
	}

	public void SetSecondary(RecordRef value)
	{
		secondary = value;
	}
}
/// <summary>
/// Most methods treat GetRecordType as a key, but AddByKind and MergeFrom append without checking
/// for an existing entry of the same type.
/// </summary>
internal sealed class TypedItemCollection : CollectionBase<BulletFormat>
{
	[IndexerName("Item")]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public BulletFormat this[int index] => InnerList[index];

	/// <summary>
	/// Returns the first entry with the given type, or null.
	/// </summary>
	internal BulletFormat FindByKind(AutoNumberScheme scheme)
	{
		foreach (BulletFormat item in InnerList)
		{
			if (item.GetRecordType() == scheme)
			{
				return item;
			}
		}
		return null;
	}

	/// <summary>
	/// Maps one of four fixed names to a new entry of the matching kind. An existing entry of that
	/// type is removed and the new one appended at the end, so its position changes. An
	/// unrecognised name returns null and leaves the collection unchanged.
	/// </summary>
	internal BulletFormat GetOrAddByName(string name)
	{
		BulletFormat entry = null;
		if (!(name == StringTable.GetString(-301425738)))
		{
			if (!(name == StringTable.GetString(-301425747)))
			{
				if (!(name == StringTable.GetString(-301425756)))
				{
					if (name == StringTable.GetString(-301425776))
					{
						entry = new EntryKindD();
					}
				}
				else
				{
					entry = new EntryKindC();
				}
			}
			else
			{
				entry = new EntryKindB();
			}
		}
		else
		{
			entry = new SentinelRecord();
		}
		if (entry != null)
		{
			for (int i = 0; i < Count; i++)
			{
				if (this[i].GetRecordType() == entry.GetRecordType())
				{
					RemoveAt(i);
					break;
				}
			}
			InnerList.Add(entry);
		}
		return entry;
	}

	internal BulletFormat AddWithTitle(AutoNumberScheme scheme, string title)
	{
		BulletFormat entry = AddByKind(scheme);
		entry.Text = title;
		return entry;
	}

	/// <summary>
	/// Unknown schemes return null and add nothing.
	/// </summary>
	internal BulletFormat AddByKind(AutoNumberScheme scheme)
	{
		BulletFormat entry = null;
		switch (scheme)
		{
		case AutoNumberScheme.Sentinel:
			entry = new SentinelRecord();
			break;
		case AutoNumberScheme.EntryB:
			entry = new EntryKindB();
			break;
		case AutoNumberScheme.EntryC:
			entry = new EntryKindC();
			break;
		case AutoNumberScheme.EntryD:
			entry = new EntryKindD();
			break;
		default:
			entry = null;
			break;
		}
		if (entry != null)
		{
			InnerList.Add(entry);
		}
		return entry;
	}

	/// <summary>
	/// Leaves exactly two entries, EntryC then EntryB, both with the same title.
	/// </summary>
	internal void ResetItems(string title)
	{
		Clear();
		AddWithTitle(AutoNumberScheme.EntryC, title);
		AddWithTitle(AutoNumberScheme.EntryB, title);
	}

	/// <summary>
	/// An existing entry of the same type is replaced in place and keeps its position; otherwise
	/// the new entry is appended.
	/// </summary>
	internal void SetByKind(AutoNumberScheme scheme, string text)
	{
		BulletFormat entry = BulletFormat.Create(scheme, text);
		for (int i = 0; i < Count; i++)
		{
			if (this[i].GetRecordType() == scheme)
			{
				InnerList[i] = entry;
				return;
			}
		}
		InnerList.Add(entry);
	}

	/// <summary>
	/// Appends a fresh entry for each item of the other collection and copies the item into it;
	/// items whose type AddByKind does not know are skipped through the null-conditional.
	/// </summary>
	internal void MergeFrom(TypedItemCollection other)
	{
		foreach (BulletFormat item in other)
		{
			AddByKind(item.GetRecordType())?.CopyFrom(item);
		}
	}
}
