/*
 * Builds the cell styling of a pivot table in two stages. Render works in memory: it fills a grid
 * of style indexes for the table body (styleIndexGrid, one entry per cell of cgpo..cgpp by
 * cgpq..cgpr) and a second grid for the page-field area (pageStyleIndexGrid). Each index points
 * into a private StyleCollection. Render layers these in order: page, row, column and data field
 * formats; then the table or auto-format style elements; then pivot formats, conditional format
 * ranges and merged-label alignment. ApplyLayout then writes the indexes onto the real cells.
 * RefreshFromSource chooses between rendering, resetting old styles or only drawing borders, and
 * Dispose releases the grids and style table.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using Aspose.Cells;
using Aspose.Cells.Pivot;
using Aspose.Cells.Tables;

/// <summary>
/// Holds per-table state that the constructor loads once. Render must run before ApplyLayout,
/// because ApplyLayout only reads the grids, positions and page area that Render builds.
/// </summary>
internal sealed class PivotStyleApplier : IDisposable
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[FieldFlag]
	private PivotTable pivotTable;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[FieldFlag]
	private Cells cells;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[FieldFlag]
	private WorksheetCollection worksheets;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private PivotFieldType valuesFieldType;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private int valuesFieldPosition;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal bool isEmptyLayout = false;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private int rowFieldCount;

	/// <summary>
	/// Starts at 1 and is set by LoadPivotState. It becomes 0 when column grand totals are hidden,
	/// DataFields.Count when several data fields sit on the row axis, and otherwise stays 1.
	/// AdjustArea subtracts it from end rows to leave the grand total rows out of an area.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private int grandTotalRowCount = 1;

	/// <summary>
	/// Follows the same rule for row grand totals. It becomes 0 when they are hidden,
	/// DataFields.Count when several data fields sit on the column axis, and otherwise keeps the
	/// initial 1.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private int grandTotalColumnCount = 1;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private int dataFieldCount;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private int pageFieldCount;

	/// <summary>
	/// Style table owned by this applier. Index 0 is the base style added by InitStyleGrid, and
	/// every grid entry is an index into this table.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal StyleCollection styleTable;

	/// <summary>
	/// Body grid: grid row 0 and column 0 match sheet row cgpo and column cgpq. A new int array is
	/// zero-filled, so every cell starts on the base style at index 0.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal int[,] styleIndexGrid;

	/// <summary>
	/// Grid for the page-field area, offset by pageArea.StartRow and pageArea.StartColumn. It stays
	/// null when the table has no page fields.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal int[,] pageStyleIndexGrid;

	/// <summary>
	/// Maps a style-table index to the value cbkp returned for the first cell styled with that
	/// index. Later cells with the same index take the cheaper cbjx path in ApplyGridStyleToCell.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private Hashtable cellStyleCache;

	/// <summary>
	/// For each row field, the amount subtracted from the field's position to find its grid column.
	/// It is filled by PivotTableRenderer.FillBoundaryIndexes and passed on to the subheading and
	/// subtotal area builders.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal int[] rowIndents;

	/// <summary>
	/// Set by DetectCompactLabelAlignment. When it is true and cgqg is set, ApplyRowFieldStyles
	/// aligns the whole row-label block to one side.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private bool applyCompactLabelAlignment;

	/// <summary>
	/// Set by RefreshFromSource for external sources or source state 2. ApplyGridStyleToCell then
	/// merges onto each cell's existing style, and Render skips pivot formats and conditional
	/// formats.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private bool mergeWithCellStyles;

	/// <summary>
	/// Bit 1 is set for auto formats other than Table4. Together with element.cigz(), it limits the
	/// right-edge part of an element style to the last column, cgpr.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private int autoFormatFlags;

	/// <summary>
	/// True for an auto format, or when the pivot style name matches the stored name. The
	/// subheading builders group and extend runs differently when it is set.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private bool isBuiltInStyle;

	/// <summary>
	/// Copy of FilterArea, taken in ApplyPageFieldStyles. It stays at its default when there are no
	/// page fields, and it is passed as the filter area to every ApplyStyleToArea call.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private CellArea pageArea;

	/// <summary>
	/// Row and column of each page field inside pageArea, as computed by GetPageFieldPositions.
	/// ApplyPageFieldStyles and ApplyLayout use them to index the page grid.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private int[][] pagePositions;

	/// <summary>
	/// pivotTable must be assigned first, because LoadPivotState reads every count and flag from
	/// it.
	/// </summary>
	internal PivotStyleApplier(PivotTable table)
	{
		pivotTable = table;
		LoadPivotState();
		cellStyleCache = new Hashtable();
	}

	/// <summary>
	/// Worksheet reached through cells.cbmq. It is only usable after LoadPivotState has assigned
	/// cells.
	/// </summary>
	private Worksheet GetWorksheet()
	{
		return cells.cbmq;
	}

	/// <summary>
	/// Copies counts and flags from the pivot table into fields. Worked case: column grand totals
	/// shown, 3 data fields and the values field on the row axis gives grandTotalRowCount 3. Row
	/// grand totals shown with the same 3 fields on the column axis gives grandTotalColumnCount 3.
	/// With a single data field, both counts keep their initial 1.
	/// </summary>
	internal void LoadPivotState()
	{
		cells = pivotTable.cgpc.cgrz.Cells;
		worksheets = GetWorksheet().Workbook.Worksheets;
		// Without cgpl, valuesFieldType and valuesFieldPosition keep their default values.
		if (pivotTable.cgpl != null)
		{
			int position = pivotTable.cgpl.Position;
			valuesFieldType = pivotTable.cgpl.cgkp;
			valuesFieldPosition = position;
		}
		rowFieldCount = pivotTable.RowFields.Count;
		dataFieldCount = pivotTable.DataFields.Count;
		pageFieldCount = pivotTable.PageFields.Count;
		if (pivotTable.ShowColumnGrandTotals)
		{
			if (pivotTable.DataFields.Count > 1)
			{
				if (valuesFieldType == PivotFieldType.Row)
				{
					grandTotalRowCount = pivotTable.DataFields.Count;
				}
				else
				{
					grandTotalRowCount = 1;
				}
			}
		}
		else
		{
			grandTotalRowCount = 0;
		}
		if (pivotTable.ShowRowGrandTotals)
		{
			if (pivotTable.DataFields.Count > 1 && valuesFieldType == PivotFieldType.Column)
			{
				grandTotalColumnCount = pivotTable.DataFields.Count;
			}
		}
		else
		{
			grandTotalColumnCount = 0;
		}
		// Sized to the row field count, so code that indexes rowIndents by row field position
		// stays in range.
		rowIndents = new int[pivotTable.RowFields.Count];
		PivotTableRenderer.FillBoundaryIndexes(pivotTable.RowFields, rowIndents);
		// A table with no column, row or data fields is flagged as empty. Rendering then handles
		// only whole-table and page-field elements.
		if (pivotTable.ColumnFields.Count == 0 && rowFieldCount == 0 && dataFieldCount == 0)
		{
			isEmptyLayout = true;
		}
	}

	/// <summary>
	/// Second stage: writes the grid indexes onto sheet cells. The body cell at sheet row i and
	/// column j reads entry [i - cgpo, j - cgpq]. Each page field writes two adjacent cells, the
	/// label and the value. For example, position (1, 3) with pageArea starting at row 10, column 0
	/// writes sheet cells (11, 3) and (11, 4).
	/// </summary>
	internal void ApplyLayout()
	{
		worksheets.cjet().cisg.aocx();
		// The body grid is null after ResetCellStyles or a failed refresh, and then no body cell
		// is touched.
		if (!isEmptyLayout && styleIndexGrid != null)
		{
			for (int i = pivotTable.cgpo; i <= pivotTable.cgpp; i++)
			{
				for (int j = pivotTable.cgpq; j <= pivotTable.cgpr; j++)
				{
					ApplyGridStyleToCell(styleIndexGrid, i - pivotTable.cgpo, j - pivotTable.cgpq, i, j);
				}
			}
		}
		PivotTableRenderer.GetPageArea(pivotTable);
		// pagePositions and pageArea are set by ApplyPageFieldStyles during Render, so this loop
		// relies on Render having run first.
		if (pageStyleIndexGrid != null && pageFieldCount > 0)
		{
			for (int i = 0; i < pageFieldCount; i++)
			{
				int[] position = pagePositions[i];
				for (int j = 0; j < 2; j++)
				{
					ApplyGridStyleToCell(pageStyleIndexGrid, position[0], position[1] + j, pageArea.StartRow + position[0], pageArea.StartColumn + position[1] + j);
				}
			}
		}
	}

	/// <summary>
	/// Writes one grid entry onto its sheet cell. An entry of -1 leaves the cell unchanged.
	/// </summary>
	private void ApplyGridStyleToCell(int[,] grid, int gridRow, int gridColumn, int row, int column)
	{
		int styleIndex = grid[gridRow, gridColumn];
		if (styleIndex == -1)
		{
			return;
		}
		Cell cell = cells.cbna(row, column);
		// Copies the table style and merges the cell's current style onto it with
		// StyleMerger.CopyModifiedStyle, so properties the cell already had survive. The result
		// depends on each cell, so nothing is cached in this branch.
		if (mergeWithCellStyles)
		{
			Style style = new Style(worksheets);
			Style source = styleTable[grid[gridRow, gridColumn]];
			style.chyq(source, null);
			StyleMerger.CopyModifiedStyle(style, cell.GetStyle());
			cell.cbjy(style);
		}
		else
		{
			// The first cell with a given index receives the full style through cbjy, and its cbkp
			// value is remembered. Later cells with the same index get that value through cbjx, so
			// cbjy runs once per index.
			object cached = cellStyleCache[styleIndex];
			if (cached == null)
			{
				Style style = styleTable[styleIndex];
				cell.cbjy(style);
				cellStyleCache[styleIndex] = cell.cbkp();
			}
			else
			{
				cell.cbjx((int)cached);
			}
		}
	}

	/// <summary>
	/// Must run before any field or element styling: it creates a fresh style table whose index 0
	/// is the style built by chyq(worksheets, 15), and sizes the body grid. Example: cgpo 3, cgpp
	/// 10, cgpq 1 and cgpr 4 give an 8 by 4 grid.
	/// </summary>
	private void InitStyleGrid()
	{
		styleTable = new StyleCollection(worksheets);
		Style style = new Style(worksheets);
		style.chyq(worksheets, 15);
		styleTable.AddStyle(style);
		int rowCount;
		int columnCount;
		// With only page fields and no row, column or data fields, the body grid is 0 by 0.
		if (pageFieldCount > 0 && isEmptyLayout)
		{
			rowCount = (columnCount = 0);
		}
		else
		{
			rowCount = pivotTable.cgpp - pivotTable.cgpo + 1;
			columnCount = pivotTable.cgpr - pivotTable.cgpq + 1;
		}
		styleIndexGrid = new int[rowCount, columnCount];
		DetectCompactLabelAlignment();
	}

	/// <summary>
	/// Decides whether the row-label block gets one aligned style. The result is false in two
	/// cases. First, when cgqg is set and neither cgpd check holds, it is false if no field in the
	/// checked run of base fields is in compact form. Second, when the table has row fields, it is
	/// false if none of them shows in outline form.
	/// </summary>
	private void DetectCompactLabelAlignment()
	{
		applyCompactLabelAlignment = true;
		if (pivotTable.cgqg && !pivotTable.cgpd.aykh() && !pivotTable.cgpd.aykp())
		{
			// Only the leading base fields for which cgkr.ahnw() holds are checked. The first
			// field that fails it ends the scan, and fields after it are not considered.
			bool noCompactField = true;
			for (int i = 0; i < pivotTable.BaseFields.Count; i++)
			{
				PivotField pivotField = pivotTable.BaseFields[i];
				if (!pivotField.cgkr.ahnw())
				{
					break;
				}
				if (pivotField.ShowInCompactForm)
				{
					noCompactField = false;
					break;
				}
			}
			if (noCompactField)
			{
				applyCompactLabelAlignment = false;
			}
		}
		// An earlier false, or no row fields at all, ends the method without the outline check.
		if (!applyCompactLabelAlignment || pivotTable.RowFields.Count == 0)
		{
			return;
		}
		bool noOutlineField = true;
		for (int j = 0; j < pivotTable.RowFields.Count; j++)
		{
			if (pivotTable.RowFields[j].ShowInOutlineForm)
			{
				noOutlineField = false;
				break;
			}
		}
		if (noOutlineField)
		{
			applyCompactLabelAlignment = false;
		}
	}

	/// <summary>
	/// Returns current unchanged for the values field or for a field with neither Number nor
	/// NumberFormat. Otherwise it sets both on current, creating a Style when current is null.
	/// Callers treat a null result as "this field adds nothing".
	/// </summary>
	private Style ApplyFieldNumberFormat(PivotField field, Style current)
	{
		Style style = current;
		if (field.IsValuesField)
		{
			return style;
		}
		if (field.Number != 0 || !string.IsNullOrEmpty(field.NumberFormat))
		{
			if (style == null)
			{
				style = new Style(worksheets);
			}
			style.chyr(field.Number, field.NumberFormat);
		}
		return style;
	}

	/// <summary>
	/// Carries each data field's number format and horizontal alignment into the data cells that
	/// the field owns. Runs after the row and column field styles.
	/// </summary>
	private void ApplyDataFieldStyles()
	{
		if (dataFieldCount == 0 || pivotTable.cgpn == null)
		{
			return;
		}
		// One optional style and one index map per data field. styledCount lets the method stop
		// early when no data field has a format to apply.
		Style[] fieldStyles = new Style[dataFieldCount];
		Hashtable[] styleMaps = new Hashtable[dataFieldCount];
		int styledCount = 0;
		for (int i = 0; i < pivotTable.DataFields.Count; i++)
		{
			PivotField pivotField = pivotTable.DataFields[i];
			fieldStyles[i] = ApplyFieldNumberFormat(pivotField, fieldStyles[i]);
			if (fieldStyles[i] != null)
			{
				styleMaps[i] = new Hashtable();
				styledCount++;
			}
		}
		if (styledCount == 0)
		{
			return;
		}
		// Each line j of lines is one band owned by a single data field, and k walks the other
		// axis. With values on rows (byColumn false), line j is grid row j + rowOffset and k
		// covers cgpn.Count columns. With values on columns, the roles of rows and columns swap.
		List<PivotItemPath> lines = pivotTable.cgpm;
		bool byColumn = valuesFieldType == PivotFieldType.Column;
		int first = 0;
		int last = pivotTable.cgpn.Count - 1;
		if (byColumn)
		{
			lines = pivotTable.cgpn;
			last = pivotTable.cgpm.Count - 1;
		}
		int columnOffset = pivotTable.cgpu - pivotTable.cgpq;
		int rowOffset = pivotTable.cgpt - pivotTable.cgpo;
		for (int j = 0; j < lines.Count; j++)
		{
			PivotItemPath path = lines[j];
			if (path.GetLineKind() == AxisEntryKind.Blank)
			{
				continue;
			}
			// GetLevelFlags gives the index of the data field that owns this line. It selects both
			// the field style and that field's own index map.
			int dataIndex = path.GetLevelFlags();
			Style style = fieldStyles[dataIndex];
			Hashtable styleMap = styleMaps[dataIndex];
			if (style == null)
			{
				continue;
			}
			for (int k = first; k <= last; k++)
			{
				int row = (byColumn ? k : j) + rowOffset;
				int column = (byColumn ? j : k) + columnOffset;
				// The map caches, per data field, the merged index for each original index. Each
				// distinct base style is therefore merged and looked up once. Example: if data
				// field 0's first cell with index 5 becomes new index 9, every later index-5 cell
				// of that field is set to 9 directly.
				int styleIndex = styleIndexGrid[row, column];
				object mapped = styleMap[styleIndex];
				if (mapped == null)
				{
					Style merged = CopyStyleAt(styleIndex);
					// Only the number format and horizontal alignment are copied from the field
					// style. All other properties of the cell's current style are kept.
					if (style.IsModified(StyleModifyFlag.NumberFormat))
					{
						merged.chyr(style.chza(), style.chzg());
					}
					if (style.IsModified(StyleModifyFlag.HorizontalAlignment))
					{
						merged.HorizontalAlignment = style.HorizontalAlignment;
					}
					int newIndex = styleTable.FindOrAddStyle(merged);
					styleMap[styleIndex] = newIndex;
					styleIndex = newIndex;
				}
				else
				{
					styleIndex = (int)mapped;
				}
				styleIndexGrid[row, column] = styleIndex;
			}
		}
	}

	/// <summary>
	/// True as soon as any row or column field has a cgkl with a nonzero aplu or a non-empty aplv.
	/// RefreshFromSource then resets styles only on cells without a number format.
	/// </summary>
	private bool HasCustomFieldFormats()
	{
		for (int i = 0; i < rowFieldCount; i++)
		{
			PivotField pivotField = pivotTable.RowFields[i];
			if (pivotField.cgkl != null && (pivotField.cgkl.aplu != 0 ||
			                                !string.IsNullOrEmpty(pivotField.cgkl.aplv)))
			{
				return true;
			}
		}

		for (int j = 0; j < pivotTable.ColumnFields.Count; j++)
		{
			PivotField pivotField = pivotTable.ColumnFields[j];
			if (pivotField.cgkl != null && (pivotField.cgkl.aplu != 0 ||
			                                !string.IsNullOrEmpty(pivotField.cgkl.aplv)))
			{
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Entry point for restyling after a refresh. It returns early when there is no usable source.
	/// Otherwise it either renders and lays out, or, for an empty table without page fields, resets
	/// styles and draws an outline.
	/// </summary>
	internal void RefreshFromSource()
	{
		// Stops when there is no cgpe, or when a non-external source has no cgjh. Stops as well
		// for an external source where cgjk() holds but cgjh is missing.
		if (pivotTable.cgpe == null || (pivotTable.cgpe.SourceType != PivotTableSourceType.External && pivotTable.cgpe.cgjh() == null))
		{
			return;
		}

		if (pivotTable.cgpe.SourceType == PivotTableSourceType.External && pivotTable.cgpe.cgjk() && pivotTable.cgpe.cgjh() == null)
		{
			return;
		}

		try
		{
			// State 1 always stops the refresh. State 2 stops it unless cgpx is set.
			int state = PivotTableRefresher.GetSourceState(pivotTable.cgpe, true);
			if (state == 1 || (state == 2 && !pivotTable.cgpx))
			{
				return;
			}

			PivotTableRenderer.SyncBaseFieldPositions(pivotTable);
			// Non-external sources with a state other than 2 have their old cell styles reset
			// before rendering. Every other case keeps the existing cell styles and merges into
			// them.
			if (pivotTable.cgpe.SourceType != PivotTableSourceType.External && state != 2)
			{
				bool keepNumberFormats = HasCustomFieldFormats();
				ResetCellStyles(keepNumberFormats);
			}
			else
			{
				mergeWithCellStyles = true;
			}

			// Rendering runs if there are row, column or data fields, or if there are page fields.
			// Only a fully empty table takes the reset-and-outline branch.
			if (!isEmptyLayout || pageFieldCount > 0)
			{
				Render();
				ApplyLayout();
				pivotTable.cgqj = true;
			}
			else
			{
				ResetCellStyles(false);
				ApplyDefaultBorders(pivotTable, worksheets);
			}
		}
		catch (Exception)
		{
			pageStyleIndexGrid = null;
			styleIndexGrid = null;
			styleTable = null;
		}
	}

	/// <summary>
	/// Returns false when cbni gives -1 or 15 for the cell, and true for any other index.
	/// </summary>
	private bool HasCustomStyle(int row, int column)
	{
		int styleIndex = cells.cbni(row, column);
		if (styleIndex == -1 || styleIndex == 15)
		{
			return false;
		}

		return true;
	}

	/// <summary>
	/// Sets the grids and style table to null, then gives one plain style index to every body cell
	/// that HasCustomStyle reports, and to the label and value cells of each page field. With
	/// keepNumberFormats, cells whose current style has a number or custom format are left as they
	/// are.
	/// </summary>
	private void ResetCellStyles(bool keepNumberFormats)
	{
		styleIndexGrid = null;
		pageStyleIndexGrid = null;
		styleTable = null;
		// The default style is registered once through yan, and its returned index is shared by
		// all cells reset here.
		int styleIndex = worksheets.cjfi().yan(new Style(worksheets));
		for (int i = pivotTable.cgpo; i <= pivotTable.cgpp; i++)
		{
			for (int j = pivotTable.cgpq; j <= pivotTable.cgpr; j++)
			{
				if (HasCustomStyle(i, j))
				{
					Cell cell = cells.cbna(i, j);
					SetCellStyleIndex(styleIndex, cell, keepNumberFormats);
				}
			}
		}

		if (pageFieldCount <= 0)
		{
			return;
		}

		int fieldIndex = 0;
		Cell pageCell = null;
		CellArea cellArea = PivotTableRenderer.GetPageArea(pivotTable);
		// Both orders walk the filter area with a three-column stride per field and stop after
		// pageFieldCount fields. In DownThenOver, a column fills first: with 2 rows, fields 0 and
		// 1 use columns StartColumn and StartColumn+1, and field 2 moves to StartColumn+3.
		if (pivotTable.PageFieldOrder == PrintOrderType.DownThenOver)
		{
			for (int j = cellArea.StartColumn; j <= cellArea.EndColumn && fieldIndex < pageFieldCount; j += 3)
			{
				for (int k = cellArea.StartRow; k <= cellArea.EndRow && fieldIndex < pageFieldCount; fieldIndex++, k++)
				{
					pageCell = cells.cbna(k, j);
					SetCellStyleIndex(styleIndex, pageCell, keepNumberFormats);
					pageCell = cells.cbna(k, j + 1);
					SetCellStyleIndex(styleIndex, pageCell, keepNumberFormats);
				}
			}
		}
		else
		{
			// In the other order, a row fills across first, so field 1 sits three columns to the
			// right of field 0.
			for (int i = cellArea.StartRow; i <= cellArea.EndRow && fieldIndex < pageFieldCount; i++)
			{
				for (int j = cellArea.StartColumn; j <= cellArea.EndColumn && fieldIndex < pageFieldCount; fieldIndex++, j += 3)
				{
					pageCell = cells.cbna(i, j);
					SetCellStyleIndex(styleIndex, pageCell, keepNumberFormats);
					pageCell = cells.cbna(i, j + 1);
					SetCellStyleIndex(styleIndex, pageCell, keepNumberFormats);
				}
			}
		}
	}

	/// <summary>
	/// With keepNumberFormats, the index is applied only when the cell's style has Number 0 and an
	/// empty Custom string. Without it, the index is always applied.
	/// </summary>
	private static void SetCellStyleIndex(int styleIndex, Cell cell, bool keepNumberFormats)
	{
		if (keepNumberFormats)
		{
			Style style = cell.GetStyle();
			int number = style.Number;
			string custom = style.Custom;
			if (number == 0 && string.IsNullOrEmpty(custom))
			{
				cell.cbjx(styleIndex);
			}
		}
		else
		{
			cell.cbjx(styleIndex);
		}
	}

	/// <summary>
	/// Draws a thin black outline around cgpo..cgpp by cgpq..cgpr. The edge loops run strictly
	/// between the corners, so each edge cell gets one border. Each corner then gets a style with
	/// its two outer borders; for example, the top-left cell gets left and top.
	/// </summary>
	internal void ApplyDefaultBorders(PivotTable table, WorksheetCollection sheets)
	{
		Style style = new Style(sheets);
		style.SetBorder(BorderType.LeftBorder, CellBorderType.Thin, Color.Black);
		for (int i = pivotTable.cgpo + 1; i < pivotTable.cgpp; i++)
		{
			cells.cbna(i, pivotTable.cgpq).cbjy(style);
		}

		Style style2 = new Style(sheets);
		style2.SetBorder(BorderType.RightBorder, CellBorderType.Thin, Color.Black);
		for (int i = pivotTable.cgpo + 1; i < pivotTable.cgpp; i++)
		{
			cells.cbna(i, pivotTable.cgpr).cbjy(style2);
		}

		Style style3 = new Style(sheets);
		style3.SetBorder(BorderType.TopBorder, CellBorderType.Thin, Color.Black);
		for (int j = pivotTable.cgpq + 1; j < pivotTable.cgpr; j++)
		{
			cells.cbna(pivotTable.cgpo, j).cbjy(style3);
		}

		Style style4 = new Style(sheets);
		style4.SetBorder(BorderType.BottomBorder, CellBorderType.Thin, Color.Black);
		for (int j = pivotTable.cgpq + 1; j < pivotTable.cgpr; j++)
		{
			cells.cbna(pivotTable.cgpp, j).cbjy(style4);
		}

		Cell cell = cells.cbna(pivotTable.cgpo, pivotTable.cgpq);
		Style style5 = new Style(sheets);
		style5.SetBorder(BorderType.LeftBorder, CellBorderType.Thin, Color.Black);
		style5.SetBorder(BorderType.TopBorder, CellBorderType.Thin, Color.Black);
		cell.cbjy(style5);
		Cell cell2 = cells.cbna(pivotTable.cgpo, pivotTable.cgpr);
		Style style6 = new Style(sheets);
		style6.SetBorder(BorderType.RightBorder, CellBorderType.Thin, Color.Black);
		style6.SetBorder(BorderType.TopBorder, CellBorderType.Thin, Color.Black);
		cell2.cbjy(style6);
		Cell cell3 = cells.cbna(pivotTable.cgpp, pivotTable.cgpq);
		Style style7 = new Style(sheets);
		style7.SetBorder(BorderType.LeftBorder, CellBorderType.Thin, Color.Black);
		style7.SetBorder(BorderType.BottomBorder, CellBorderType.Thin, Color.Black);
		cell3.cbjy(style7);
		Cell cell4 = cells.cbna(pivotTable.cgpp, pivotTable.cgpr);
		Style style8 = new Style(sheets);
		style8.SetBorder(BorderType.RightBorder, CellBorderType.Thin, Color.Black);
		style8.SetBorder(BorderType.BottomBorder, CellBorderType.Thin, Color.Black);
		cell4.cbjy(style8);
	}

	/// <summary>
	/// First stage: builds both grids and the style table in a fixed order. Field formats come
	/// first, then table style elements, then explicit pivot formats, then merged labels, so later
	/// layers merge onto earlier ones in the grid.
	/// </summary>
	internal void Render()
	{
		worksheets.cjet().cisg.aocx();
		// InitStyleGrid replaces the style table and the body grid, so everything below writes
		// into fresh state.
		InitStyleGrid();
		ApplyPageFieldStyles();
		ApplyRowFieldStyles();
		ApplyColumnFieldStyles();
		ApplyDataFieldStyles();
		if (pivotTable.cgqg)
		{
			TableStyle pivotTableStyle = pivotTable.PivotTableStyle;
			// isBuiltInStyle is set when the style name matches the stored name. The subheading
			// area builders change their grouping when this flag is set.
			if (pivotTableStyle.Name == StringTable.xjd(-301172945))
			{
				isBuiltInStyle = true;
			}

			ApplyTableStyle(pivotTableStyle, true);
		}
		else
		{
			// When the builder is null, no table style is applied at all. The field formats and
			// later layers still are.
			PivotTableStyleBuilder styleBuilder = PivotTableStyleBuilder.CreateForAutoFormat(worksheets, pivotTable);
			if (styleBuilder != null)
			{
				TableStyle tableStyle = styleBuilder.BuildTableStyle();
				// autoFormatFlags bit 1 is set for every auto format except Table4, which
				// restricts right-edge styling to the last column.
				if (pivotTable.AutoFormatType != PivotTableAutoFormatType.Table4)
				{
					autoFormatFlags = 1;
				}

				isBuiltInStyle = true;
				ApplyTableStyle(tableStyle, false);
			}
		}

		// When merging with existing cell styles, pivot formats and conditional format ranges are
		// not applied.
		if (!mergeWithCellStyles)
		{
			ApplyPivotFormats();
			ApplyConditionalFormats();
		}

		// Merged-label alignment runs last, so its centred, wrapped style merges on top of all
		// earlier layers.
		ApplyMergedLabels();
	}

	/// <summary>
	/// Applies each element of a table style to the areas it covers. Elements are applied in list
	/// order, so later elements merge on top of earlier ones in the grid.
	/// </summary>
	internal void ApplyTableStyle(TableStyle tableStyle, bool sortByType)
	{
		if (tableStyle == null)
		{
			return;
		}

		// With sortByType, each element is inserted after the last listed element whose Type is
		// not greater. This gives ascending Type, with equal types in their original order: types
		// 5, 2, 5 become 2, 5, 5. Without sortByType, the collection order is kept.
		List<TableStyleElement> list = new List<TableStyleElement>();
		foreach (TableStyleElement tableStyleElement in tableStyle.TableStyleElements)
		{
			bool inserted = false;
			if (sortByType)
			{
				for (int num = list.Count - 1; num >= 0; num--)
				{
					TableStyleElement tableStyleElement2 = list[num];
					if (tableStyleElement.Type < tableStyleElement2.Type)
					{
						continue;
					}

					if (num > list.Count)
					{
						list.Add(tableStyleElement);
					}
					else
					{
						list.Insert(num + 1, tableStyleElement);
					}

					inserted = true;
					break;
				}

				// An element whose Type is smaller than every listed one goes to the front.
				if (!inserted)
				{
					list.Insert(0, tableStyleElement);
				}
			}
			else
			{
				list.Add(tableStyleElement);
			}
		}

		for (int i = 0; i < list.Count; i++)
		{
			TableStyleElement tableStyleElement = list[i];
			if (tableStyleElement == null)
			{
				continue;
			}

			// An element with neither a style nor cigt pairs produces no areas and is skipped.
			Style style = tableStyleElement.ciha();
			if (style != null || tableStyleElement.cigt != null)
			{
				// With first stripe Size 1 and stripeGap 2, first stripes start at the first data
				// column and then every 3 columns. Second stripes start 1 column in.
				int stripeGap = 1;
				bool hasPageFields = false;
				switch (tableStyleElement.Type)
				{
					case TableStyleElementType.WholeTable:
					case TableStyleElementType.PageFieldLabels:
					case TableStyleElementType.PageFieldValues:
						// hasPageFields is only set for whole-table and page-field elements, so
						// only these can be routed to the page grid in ApplyElementAreas.
						hasPageFields = pivotTable.PageFields.Count > 0;
						break;
					case TableStyleElementType.FirstColumnStripe:
					case TableStyleElementType.FirstRowStripe:
						// A first stripe's gap is the Size of the element that follows it in the
						// sorted list, and a second stripe's gap is the Size of the one before it.
						// This relies on the first and second stripes of one direction being
						// adjacent after sorting.
						if (i + 1 < list.Count && list[i + 1] != null)
						{
							stripeGap = list[i + 1].Size;
						}

						break;
					case TableStyleElementType.SecondColumnStripe:
					case TableStyleElementType.SecondRowStripe:
						if (i > 0 && list[i - 1] != null)
						{
							stripeGap = list[i - 1].Size;
						}

						break;
				}

				// LastRowSubheading is the only element that also pushes its left border onto the
				// cell to its left.
				bool isLastRowSubheading = tableStyleElement.Type == TableStyleElementType.LastRowSubheading;
				List<CellArea> areas =
					GetElementAreas(pivotTable, tableStyleElement, stripeGap, rowIndents, isEmptyLayout, isBuiltInStyle);
				ApplyElementAreas(areas, tableStyleElement, style, isLastRowSubheading, hasPageFields);
			}
		}
	}

	/// <summary>
	/// Applies one element to each of its areas. Areas flagged by cblp() and inverted areas are
	/// skipped. An area inside pageArea, for page-capable elements, is sent to the page grid with
	/// page offsets.
	/// </summary>
	private void ApplyElementAreas(List<CellArea> areas, TableStyleElement element, Style style, bool copyLeftBorder,
		bool hasPageFields)
	{
		foreach (CellArea item in areas)
		{
			if (!item.cblp() && item.StartRow <= item.EndRow && item.StartColumn <= item.EndColumn)
			{
				int[,] grid = styleIndexGrid;
				int rowOffset = pivotTable.cgpo;
				int columnOffset = pivotTable.cgpq;
				if (hasPageFields && pageArea.cblp(item))
				{
					// A whole-table element with cigt pairs is not applied inside the page area.
					// Its plain style, when it has no pairs, still is.
					if (element.Type == TableStyleElementType.WholeTable && element.cigt != null)
					{
						continue;
					}

					grid = pageStyleIndexGrid;
					rowOffset = pageArea.StartRow;
					columnOffset = pageArea.StartColumn;
				}

				// True only when the element's cigz() holds and autoFormatFlags bit 1 is set.
				// ApplyStyleToArea then gives the right edge only to column cgpr.
				bool restrictToLastColumn = element.cigz() && (autoFormatFlags & 1) != 0;
				// Each pair narrows the area to its own Target through AdjustArea and applies its
				// own CellStyle, so one element can style different parts differently.
				if (element.cigt != null)
				{
					foreach (CellStylePair pair in element.cigt)
					{
						if (pair != null)
						{
							CellArea area = AdjustArea(item, pair.Target, element.Type);
							ApplyStyleToArea(grid, area, rowOffset, columnOffset, pair.CellStyle, copyLeftBorder, restrictToLastColumn, element.Type, pageArea);
						}
					}
				}
				else
				{
					ApplyStyleToArea(grid, item, rowOffset, columnOffset, style, copyLeftBorder, restrictToLastColumn, element.Type, pageArea);
				}
			}
		}
	}

	/// <summary>
	/// Narrows or moves a copy of an element's area to the part that a CellStylePair's Target
	/// names. The rules differ for three families: whole table, row-like elements and column-like
	/// elements. A Target not handled for a family leaves the area unchanged.
	/// </summary>
	private CellArea AdjustArea(CellArea source, StyleKind kind, TableStyleElementType elementType)
	{
		CellArea cellArea = CellArea.cblr(source);
		switch (elementType)
		{
			case TableStyleElementType.WholeTable:
				switch (kind)
				{
					case StyleKind.LastColumn:
						cellArea.StartColumn = cellArea.EndColumn;
						break;
					case StyleKind.FirstColumn:
						cellArea.EndColumn = cellArea.StartColumn;
						break;
					case StyleKind.RowLabelBody:
						cellArea.StartRow = pivotTable.cgpt;
						cellArea.EndColumn = pivotTable.cgpu - 1;
						break;
					case StyleKind.ColumnHeaderLastRow:
						cellArea.StartColumn = pivotTable.cgpu;
						cellArea.StartRow = (cellArea.EndRow = pivotTable.cgpt - 1);
						break;
					case StyleKind.ColumnHeaderValues:
						cellArea.StartRow = pivotTable.cgpt - 1;
						cellArea.StartColumn = pivotTable.cgpu;
						cellArea.EndColumn = pivotTable.cgpr;
						break;
					case StyleKind.DataBody:
						cellArea.StartRow = pivotTable.cgpt;
						cellArea.StartColumn = pivotTable.cgpu;
						break;
					// Example: a whole-table area ending at row 20 with grandTotalRowCount 3 ends
					// at row 17 here, starting from cgpt.
					case StyleKind.BodyWithoutGrandTotal:
						cellArea.StartRow = pivotTable.cgpt;
						cellArea.EndRow -= grandTotalRowCount;
						break;
					// When the source does not reach below cgpt, the empty cblj area is returned.
					// ApplyElementAreas then skips it through its cblp() test.
					case StyleKind.BelowHeader:
						if (source.EndRow > pivotTable.cgpt)
						{
							cellArea.StartRow = pivotTable.cgpt;
						}
						else
						{
							return CellArea.cblj;
						}

						break;
				}

				break;
			case TableStyleElementType.HeaderRow:
			case TableStyleElementType.BlankRow:
			case TableStyleElementType.FirstSubtotalRow:
			case TableStyleElementType.SecondSubtotalRow:
			case TableStyleElementType.ThirdSubtotalRow:
			case TableStyleElementType.FirstRowSubheading:
			case TableStyleElementType.SecondRowSubheading:
			case TableStyleElementType.ThirdRowSubheading:
			case TableStyleElementType.GrandTotalRow:
			case TableStyleElementType.LastRowSubheading:
			case TableStyleElementType.LastSubtotalRow:
				switch (kind)
				{
					case StyleKind.BelowHeader:
						cellArea.StartRow++;
						break;
					case StyleKind.FirstRowValues:
						cellArea.EndRow = cellArea.StartRow;
						cellArea.StartColumn = pivotTable.cgpu;
						cellArea.EndColumn = pivotTable.cgpr;
						break;
					case StyleKind.FirstColumn:
						cellArea.EndColumn = cellArea.StartColumn;
						break;
					case StyleKind.FirstRow:
						cellArea.EndRow = cellArea.StartRow;
						break;
					case StyleKind.FirstRowLabels:
						cellArea.EndRow = cellArea.StartRow;
						cellArea.EndColumn = pivotTable.cgpu - 1;
						break;
					case StyleKind.FirstRowFull:
						cellArea.EndRow = cellArea.StartRow;
						cellArea.EndColumn = pivotTable.cgpr;
						break;
					case StyleKind.FirstCell:
						cellArea.EndColumn = cellArea.StartColumn;
						break;
					// A one-row source loses its first cell and is clamped to column cgpu - 1. A
					// taller source loses its first row instead.
					case StyleKind.RemainingCells:
						if (source.StartRow == source.EndRow)
						{
							cellArea.StartColumn++;
							cellArea.EndColumn = pivotTable.cgpu - 1;
						}
						else
						{
							cellArea.StartRow++;
						}

						break;
					case StyleKind.LabelPart:
						cellArea.EndColumn = pivotTable.cgpu - 1;
						break;
					case StyleKind.LabelPartClamped:
						if (cellArea.EndColumn >= pivotTable.cgpu)
						{
							cellArea.EndColumn = pivotTable.cgpu - 1;
						}

						break;
					case StyleKind.HeaderCells:
						cellArea.StartColumn = pivotTable.cgpu;
						cellArea.EndRow = cellArea.StartRow;
						break;
					case StyleKind.LastRow:
						cellArea.StartRow = cellArea.EndRow;
						break;
					case StyleKind.ExtendToEnd:
						cellArea.EndColumn = pivotTable.cgpr;
						break;
					case StyleKind.DataPart:
						cellArea.StartColumn = pivotTable.cgpu;
						cellArea.EndColumn = pivotTable.cgpr;
						break;
				}

				break;
			case TableStyleElementType.FirstColumn:
			case TableStyleElementType.FirstSubtotalColumn:
			case TableStyleElementType.SecondSubtotalColumn:
			case TableStyleElementType.ThirdSubtotalColumn:
			case TableStyleElementType.FirstColumnSubheading:
			case TableStyleElementType.SecondColumnSubheading:
			case TableStyleElementType.ThirdColumnSubheading:
			case TableStyleElementType.GrandTotalColumn:
			case TableStyleElementType.LastColumnSubheading:
				switch (kind)
				{
					case StyleKind.FirstRow:
						cellArea.EndRow = cellArea.StartRow;
						break;
					case StyleKind.FirstColumnToEnd:
						cellArea.EndColumn = cellArea.StartColumn;
						cellArea.EndRow = pivotTable.cgpp;
						break;
					case StyleKind.ExtendToEnd:
						cellArea.EndRow = pivotTable.cgpp;
						break;
					// The header-cell targets change the area only for the FirstColumn element.
					// For the other column-like elements, the area is returned unchanged.
					case StyleKind.HeaderCells:
						if (elementType == TableStyleElementType.FirstColumn)
						{
							cellArea.StartRow = (cellArea.EndRow = pivotTable.cgpt - 1);
						}

						break;
					case StyleKind.HeaderLastCell:
						if (elementType == TableStyleElementType.FirstColumn)
						{
							cellArea.StartRow = (cellArea.EndRow = pivotTable.cgpt - 1);
							cellArea.StartColumn = (cellArea.EndColumn = pivotTable.cgpu - 1);
						}

						break;
					case StyleKind.HeaderFirstCell:
						if (elementType == TableStyleElementType.FirstColumn)
						{
							cellArea.StartRow = (cellArea.EndRow = pivotTable.cgpt - 1);
							cellArea.EndColumn = (cellArea.StartColumn = pivotTable.cgpq);
						}

						break;
					case StyleKind.DataPart:
						cellArea.StartRow = pivotTable.cgpt;
						cellArea.EndRow = pivotTable.cgpp;
						break;
					// The data part minus grand total rows: from cgpt down to cgpp -
					// grandTotalRowCount.
					case StyleKind.DataWithoutGrandTotal:
						cellArea.StartRow = pivotTable.cgpt;
						cellArea.EndRow = pivotTable.cgpp - grandTotalRowCount;
						break;
					case StyleKind.ExcludeGrandTotal:
						cellArea.EndRow = pivotTable.cgpp - grandTotalRowCount;
						break;
					case StyleKind.FirstColumn:
						cellArea.EndColumn = cellArea.StartColumn;
						break;
					case StyleKind.FirstColumnData:
						cellArea.EndColumn = cellArea.StartColumn;
						cellArea.StartRow = pivotTable.cgpt;
						cellArea.EndRow = pivotTable.cgpp;
						break;
					case StyleKind.LabelPart:
						cellArea.EndRow = pivotTable.cgpt - 1;
						break;
					case StyleKind.FirstCell:
						cellArea.EndColumn = cellArea.StartColumn;
						cellArea.EndRow = cellArea.StartRow;
						break;
					// Drops the first row and keeps the rest above cgpt, so only column-header
					// rows remain.
					case StyleKind.RemainingCells:
						cellArea.StartRow++;
						if (cellArea.EndRow >= pivotTable.cgpt)
						{
							cellArea.EndRow = pivotTable.cgpt - 1;
						}

						break;
				}

				break;
		}

		return cellArea;
	}

	/// <summary>
	/// For each cell of the area, copies the current grid style, merges the element style into it
	/// with StyleMerger.CopyStyleToArea, and stores the index FindOrAddStyle returns. The grid row
	/// and column are the sheet row and column minus the given offsets.
	/// </summary>
	internal void ApplyStyleToArea(int[,] grid, CellArea area, int rowOffset, int columnOffset, Style style, bool copyLeftBorder,
		bool restrictToLastColumn, TableStyleElementType elementType, CellArea filterArea)
	{
		for (int i = area.StartRow; i <= area.EndRow; i++)
		{
			int gridRow = i - rowOffset;
			for (int j = area.StartColumn; j <= area.EndColumn; j++)
			{
				// Without the restriction, every cell may take the right-edge part. With it, only
				// column cgpr may.
				bool applyRightEdge = !restrictToLastColumn || j == pivotTable.cgpr;
				int gridColumn = j - columnOffset;
				Style merged = CopyStyleAt(grid[gridRow, gridColumn]);
				StyleMerger.CopyStyleToArea(merged, style, area, i, j, applyRightEdge);
				grid[gridRow, gridColumn] = styleTable.FindOrAddStyle(merged);
				// On the area's first column, a left border in the element style is copied by
				// CopyAdjacentRightBorder into the grid cell one column to the left. This needs
				// gridColumn > 0, so the leftmost grid column has no neighbour to update.
				if (copyLeftBorder && j == area.StartColumn && gridColumn > 0 && style.IsModified(StyleModifyFlag.LeftBorder))
				{
					merged = CopyStyleAt(grid[gridRow, gridColumn - 1]);
					StyleMerger.CopyAdjacentRightBorder(merged, style, BorderType.LeftBorder);
					grid[gridRow, gridColumn - 1] = styleTable.FindOrAddStyle(merged);
				}
			}
		}
	}

	/// <summary>
	/// True only when cgpm exists and holds at least one line.
	/// </summary>
	internal bool HasRowLines()
	{
		if (pivotTable.cgpm != null)
		{
			return pivotTable.cgpm.Count != 0;
		}

		return false;
	}

	internal static int[] GetPageFieldPosition(PivotTable table, int fieldIndex)
	{
		int lineLength = ((table.PageFieldOrder == PrintOrderType.DownThenOver)
			? table.cgpv
			: table.cgpw);
		int inLine = (fieldIndex + 1) % lineLength;
		int line = (fieldIndex + 1) / lineLength;
		if (inLine == 0)
		{
			inLine = lineLength - 1;
			line--;
		}
		else
		{
			inLine--;
		}

		int row = inLine;
		// Each field takes a block three columns wide. Only the first two columns, label and
		// value, are styled.
		int column = line * 3;
		if (table.PageFieldOrder != PrintOrderType.DownThenOver)
		{
			row = line;
			column = inLine * 3;
		}

		return new int[2]
		{
			row,
			column
		};
	}

	/// <summary>
	/// One position per page field, in PageFields order, as used by ApplyPageFieldStyles and
	/// ApplyLayout.
	/// </summary>
	internal static int[][] GetPageFieldPositions(PivotTable table)
	{
		int count = table.PageFields.Count;
		int[][] array = new int[count][];
		for (int i = 0; i < count; i++)
		{
			array[i] = GetPageFieldPosition(table, i);
		}

		return array;
	}

	/// <summary>
	/// Sizes the page grid, records positions, and gives the value cell of each page field a
	/// left-aligned style when its single selected item is numeric or a date.
	/// </summary>
	private void ApplyPageFieldStyles()
	{
		// The page layout is computed even when there are no page fields, before the early return.
		PivotTableRenderer.ComputePageLayout(pivotTable);
		int count = pivotTable.PageFields.Count;
		if (pageFieldCount == 0)
		{
			return;
		}

		pageArea = pivotTable.FilterArea;
		pagePositions = GetPageFieldPositions(pivotTable);
		// The page grid covers the whole filter area, offset by its start row and column.
		pageStyleIndexGrid = new int[pageArea.EndRow - pageArea.StartRow + 1, pageArea.EndColumn - pageArea.StartColumn + 1];
		for (int i = 0; i < count; i++)
		{
			PivotField pivotField = pivotTable.PageFields[i];
			int itemCount = pivotField.PivotItems.Count;
			PivotItem pivotItem = null;
			// A multi-select field with exactly one item bypasses the skip test below and goes
			// straight to the item search.
			if (pivotField.IsMultipleItemSelectionAllowed && itemCount == 1)
			{
				_ = pivotField.PivotItems[0];
			}
			else if (((pivotField.CurrentPageItem == 32765 &&
			           !pivotField.IsMultipleItemSelectionAllowed) ||
			          pivotField.IsMultipleItemSelectionAllowed) &&
			         itemCount == pivotField.PivotItems.cgoq())
			{
				continue;
			}

			// An item is picked in two ways. A multi-select field takes its first item that is not
			// hidden, when itemCount minus PivotItems.cgoo() is 1. A single-select field takes the
			// item at CurrentPageItem, unless that equals 32765. In any other case, pivotItem
			// stays null and the field is left unstyled.
			if (pivotItem == null &&
			    (!pivotField.IsMultipleItemSelectionAllowed ||
			     (pivotField.IsMultipleItemSelectionAllowed &&
			      itemCount - pivotField.PivotItems.cgoo() == 1)))
			{
				if (pivotField.IsMultipleItemSelectionAllowed)
				{
					for (int j = 0; j < itemCount; j++)
					{
						if (!pivotField.PivotItems[j].IsHidden)
						{
							pivotItem = pivotField.PivotItems[j];
							break;
						}
					}
				}
				else
				{
					if (pivotField.CurrentPageItem == 32765)
					{
						continue;
					}

					pivotItem = pivotField.PivotItems[pivotField.CurrentPageItem];
				}
			}

			if (pivotItem != null && (pivotItem.cgoi() == ValueKind7.Numeric || pivotItem.cgoi() == ValueKind7.DateTime))
			{
				Style style = new Style(worksheets);
				style.HorizontalAlignment = TextAlignmentType.Left;
				// Dates take the field's own number format when it has one. Otherwise they get
				// built-in format 14 when the value is a whole day, or 22 when it is not.
				if (pivotItem.cgoi() == ValueKind7.DateTime)
				{
					if (pivotField.Number != 0 || !string.IsNullOrEmpty(pivotField.NumberFormat))
					{
						style.chyr(pivotField.Number, pivotField.NumberFormat);
					}
					else if (OleDateConverter.IsWholeDay(pivotItem.GetDateTimeValue()))
					{
						style.Number = 14;
					}
					else
					{
						style.Number = 22;
					}
				}

				int[] position = pagePositions[i];
				// Only the value cell, one column right of the label, is styled here.
				pageStyleIndexGrid[position[0], position[1] + 1] = styleTable.FindOrAddStyle(style);
			}
		}
	}

	/// <summary>
	/// Applies per-field indents, number formats, date formats, drill markers and repeated-label
	/// styles to the row-label cells of each row line.
	/// </summary>
	private void ApplyRowFieldStyles()
	{
		if (!HasRowLines())
		{
			return;
		}

		PivotFieldCollection rowFields = pivotTable.RowFields;
		int[] indents = new int[rowFields.Count];
		bool previousCompact = false;
		// A field is indented one Indent step more than the previous field when that previous
		// field is compact (compact and outline form, or the values field under the cgll
		// conditions). Example: Indent 1 with fields A and B compact and C not gives indents 0, 1
		// and 2.
		for (int i = 0; i < rowFields.Count; i++)
		{
			PivotField pivotField = pivotTable.RowFields[i];
			if (previousCompact)
			{
				indents[i] = indents[i - 1] + pivotTable.Indent;
			}

			if ((pivotField.ShowInCompactForm && pivotField.ShowInOutlineForm) ||
			    (pivotField.IsValuesField && rowFields.cgll.cgrm() && rowFields.cgll.cgrn()))
			{
				previousCompact = true;
			}
			else
			{
				previousCompact = false;
			}
		}

		// The compact alignment style covers rows cgpt..cgpp and columns cgpq..cgpu-1. It is
		// left-aligned, or right-aligned for right-to-left sheets.
		if (pivotTable.cgqg && applyCompactLabelAlignment)
		{
			Style style = PivotFormatHelper.CreateAlignedStyle(worksheets,
				(!GetWorksheet().DisplayRightToLeft) ? TextAlignmentType.Left : TextAlignmentType.Right);
			int styleIndex = styleTable.FindOrAddStyle(style);
			CellArea cellArea =
				CellArea.CreateCellArea(pivotTable.cgpt, pivotTable.cgpq, pivotTable.cgpp, pivotTable.cgpu - 1);
			for (int j = cellArea.StartRow; j <= cellArea.EndRow; j++)
			{
				for (int k = cellArea.StartColumn; k <= cellArea.EndColumn; k++)
				{
					styleIndexGrid[j - pivotTable.cgpo, k - pivotTable.cgpq] = styleIndex;
				}
			}
		}

		// Each field style starts with its indent, when nonzero, and then takes the field's number
		// format. It stays null when the field has neither.
		Style[] fieldStyles = new Style[indents.Length];
		for (int i = 0; i < rowFields.Count; i++)
		{
			if (indents[i] != 0)
			{
				fieldStyles[i] = PivotFormatHelper.CreateAlignedIndentStyle(worksheets, indents[i], GetWorksheet().DisplayRightToLeft);
			}

			PivotField pivotField = rowFields[i];
			fieldStyles[i] = ApplyFieldNumberFormat(pivotField, fieldStyles[i]);
		}

		int[] columnShifts = rowIndents;
		int rowOffset = pivotTable.cgpt - pivotTable.cgpo;
		for (int line = 0; line < pivotTable.cgpm.Count; line++)
		{
			PivotItemPath path = pivotTable.cgpm[line];
			if (path.GetLineKind() == AxisEntryKind.Blank)
			{
				continue;
			}

			// For levels below GetSequenceId, a field that repeats item labels copies the style
			// index of the cell one row up in the same column.
			if (path.GetSequenceId() > 0)
			{
				for (int level = 0; level < path.GetSequenceId(); level++)
				{
					// On grand total lines, only level 0 is handled.
					if (path.GetLineKind() == AxisEntryKind.GrandTotal && level != 0)
					{
						break;
					}

					PivotField repeatField = pivotTable.RowFields[level];
					if (repeatField.IsRepeatItemLabels)
					{
						int row = line + rowOffset;
						int column = level - columnShifts[level];
						styleIndexGrid[row, column] = styleIndexGrid[row - 1, column];
					}
				}
			}

			for (int i = path.GetSequenceId(); i < path.GetFieldIndex(); i++)
			{
				PivotField rowField = pivotTable.RowFields[i];
				if (path.GetLineKind() == AxisEntryKind.GrandTotal && i != 0)
				{
					break;
				}

				FormulaValue3 itemValue = null;
				// The item's value is read only when cgkr.ahnw() holds and the path index lies
				// within PivotItems. Otherwise itemValue stays null.
				if (rowField.cgkr != null && rowField.cgkr.ahnw())
				{
					int index = path[i];
					if (index >= 0 && index < rowField.PivotItems.Count)
					{
						itemValue = rowField.PivotItems[index].cgoj();
					}
				}

				bool showDrill = false;
				// The drill flag (chyo) applies when ShowDrill is on and the line has no subtotal.
				// It also requires the field to be either not the last row field or indented.
				if (pivotTable.ShowDrill && !path.HasAnySubtotal() && (i != rowFields.Count - 1 || indents[i] != 0))
				{
					showDrill = true;
				}

				int gridRow = line + rowOffset;
				int gridColumn = i - columnShifts[i];
				// The grid column is the field's position minus rowIndents, and the grid row is
				// the line number plus cgpt - cgpo.
				if (fieldStyles[i] != null || showDrill || (itemValue != null && itemValue.GetKind() == ValueKind7.DateTime))
				{
					Style style = CopyStyleAt(styleIndexGrid[gridRow, gridColumn]);
					bool changed = false;
					if (fieldStyles[i] != null)
					{
						if (fieldStyles[i].IsModified(StyleModifyFlag.HorizontalAlignment))
						{
							changed = true;
							style.HorizontalAlignment = fieldStyles[i].HorizontalAlignment;
						}

						if (fieldStyles[i].IsModified(StyleModifyFlag.Indent))
						{
							changed = true;
							style.HorizontalAlignment = fieldStyles[i].HorizontalAlignment;
							style.IndentLevel = fieldStyles[i].IndentLevel;
						}

						if (fieldStyles[i].IsModified(StyleModifyFlag.NumberFormat))
						{
							changed = true;
							style.chyr(fieldStyles[i].chza(), fieldStyles[i].chzg());
						}
					}

					if (itemValue != null && itemValue.GetKind() == ValueKind7.DateTime &&
					    !style.IsDateTime)
					{
						changed = true;
						style.Number = ((!itemValue.IsWholeNumber()) ? 22 : 14);
					}

					if (showDrill)
					{
						changed = true;
						style.chyo = true;
					}

					// The copied style is written back only if something changed, so unchanged
					// cells keep their original index.
					if (changed)
					{
						styleIndexGrid[gridRow, gridColumn] = styleTable.FindOrAddStyle(style);
					}
				}
			}
		}
	}

	/// <summary>
	/// The column-axis counterpart of ApplyRowFieldStyles. Each column field owns one header row,
	/// and each column line owns one grid column starting at cgpu.
	/// </summary>
	private void ApplyColumnFieldStyles()
	{
		if (pivotTable.cgpn == null)
		{
			return;
		}

		PivotFieldCollection columnFields = pivotTable.ColumnFields;
		Style[] fieldStyles = new Style[columnFields.Count];
		for (int i = 0; i < columnFields.Count; i++)
		{
			PivotField pivotField = pivotTable.ColumnFields[i];
			fieldStyles[i] = ApplyFieldNumberFormat(pivotField, fieldStyles[i]);
			// The last column field is right-aligned when cgqy().cisz() is 0 and the auto format
			// type is one that PivotFormatMapper recognises.
			if (i == columnFields.Count - 1 && pivotTable.cgqy().cisz() == 0 &&
			    PivotFormatMapper.IsRecognizedFormat(pivotTable.AutoFormatType))
			{
				if (fieldStyles[i] == null)
				{
					fieldStyles[i] = new Style(pivotTable.cgqy().Worksheets);
				}

				fieldStyles[i].HorizontalAlignment = TextAlignmentType.Right;
			}
		}

		// Grid row of the first column-field header row. Example: cgpt 6, two column fields and
		// cgpo 2 give rowOffset 2, so field 0 is grid row 2 and field 1 grid row 3.
		int rowOffset = pivotTable.cgpt - pivotTable.ColumnFields.Count - pivotTable.cgpo;
		for (int j = 0; j < pivotTable.cgpn.Count; j++)
		{
			PivotItemPath path = pivotTable.cgpn[j];
			// Grand total and blank column lines get no field styling.
			if (path.GetLineKind() == AxisEntryKind.GrandTotal || path.GetLineKind() == AxisEntryKind.Blank)
			{
				continue;
			}

			// For levels below GetSequenceId, a field that repeats item labels copies the style
			// index from the column to its left.
			if (path.GetSequenceId() > 0)
			{
				for (int k = 0; k < path.GetSequenceId(); k++)
				{
					if (path.GetLineKind() == AxisEntryKind.GrandTotal && k != 0)
					{
						break;
					}

					PivotField repeatField = pivotTable.ColumnFields[k];
					if (repeatField.IsRepeatItemLabels)
					{
						int row = k + rowOffset;
						int column = j + pivotTable.cgpu - pivotTable.cgpq;
						styleIndexGrid[row, column] = styleIndexGrid[row, column - 1];
					}
				}
			}

			for (int i = path.GetSequenceId(); i < path.GetFieldIndex(); i++)
			{
				// The values-field level is skipped unless it is the last column field.
				bool isValuesLevel = valuesFieldType == PivotFieldType.Column && valuesFieldPosition == i;
				if (isValuesLevel && i != columnFields.Count - 1)
				{
					continue;
				}

				PivotField columnField = pivotTable.ColumnFields[i];
				FormulaValue3 itemValue = null;
				if (columnField.cgkr != null && columnField.cgkr.ahnw())
				{
					int index = path[i];
					if (index >= 0 && index < columnField.PivotItems.Count)
					{
						itemValue = columnField.PivotItems[index].cgoj();
					}
				}

				// Drill applies only to a line with no subtotal, at a level that is neither the
				// values level nor the last column field.
				bool showDrill = !path.HasAnySubtotal() && !isValuesLevel && i != columnFields.Count - 1 &&
				                 pivotTable.ShowDrill;
				int gridRow = i + rowOffset;
				int gridColumn = j + pivotTable.cgpu - pivotTable.cgpq;
				// Unlike the row version, the copied style is always written back when any of the
				// conditions below holds.
				Style style = CopyStyleAt(styleIndexGrid[gridRow, gridColumn]);
				if (fieldStyles[i] != null || showDrill || (itemValue != null && itemValue.GetKind() == ValueKind7.DateTime))
				{
					if (fieldStyles[i] != null)
					{
						if (fieldStyles[i].IsModified(StyleModifyFlag.NumberFormat))
						{
							style.chyr(fieldStyles[i].chza(), fieldStyles[i].chzg());
						}

						if (fieldStyles[i].IsModified(StyleModifyFlag.HorizontalAlignment))
						{
							style.HorizontalAlignment = fieldStyles[i].HorizontalAlignment;
						}
					}

					if (showDrill)
					{
						style.chyo = true;
					}

					if (itemValue != null && itemValue.GetKind() == ValueKind7.DateTime && !style.IsDateTime)
					{
						style.Number = ((!itemValue.IsWholeNumber()) ? 22 : 14);
					}

					styleIndexGrid[gridRow, gridColumn] = styleTable.FindOrAddStyle(style);
				}
			}
		}
	}

	/// <summary>
	/// Runs only when the worksheet's cjbi() holds and cgql has at least one entry. For each
	/// conditional format, every cell area of every pivot area is added to one MergedRowRanges,
	/// which is stored on cgjy.cfhz.
	/// </summary>
	internal void ApplyConditionalFormats()
	{
		if (!GetWorksheet().cjbi() || pivotTable.cgql == null || pivotTable.cgql.Count < 1)
		{
			return;
		}

		worksheets.cjet().cisg.aocx();
		int count = pivotTable.ConditionalFormats.Count;
		for (int i = 0; i < count; i++)
		{
			PivotConditionalFormat pivotConditionalFormat = pivotTable.ConditionalFormats[i];
			PivotAreaCollection pivotAreas = pivotConditionalFormat.cgju;
			MergedRowRanges ranges = new MergedRowRanges(4);
			for (int j = 0; j < pivotAreas.Count; j++)
			{
				List<CellArea> list = pivotAreas[j].cgha(false);
				int areaCount = list.Count;
				if (areaCount > 0)
				{
					for (int k = 0; k < areaCount; k++)
					{
						ranges.bzlb(list[k]);
					}
				}
			}

			pivotConditionalFormat.cgjy.cfhz = ranges;
		}
	}

	/// <summary>
	/// Formats are applied in cgqi order, so a later format merges on top of an earlier one that
	/// covers the same cells.
	/// </summary>
	internal void ApplyPivotFormats()
	{
		for (int i = 0; i < pivotTable.cgqi.Count; i++)
		{
			PivotTableFormat format = pivotTable.cgqi[i];
			ApplyPivotFormat(format);
		}
	}

	/// <summary>
	/// When MergeLabels is set, the cgrh() area gets a centred, wrapped style. RowRange gets the
	/// same style when PivotFormatHelper.IsOutlineHiddenFor holds for the row fields.
	/// </summary>
	internal void ApplyMergedLabels()
	{
		if (!pivotTable.MergeLabels)
		{
			return;
		}

		Style style = new Style(worksheets);
		style.HorizontalAlignment = TextAlignmentType.Center;
		style.VerticalAlignment = TextAlignmentType.Center;
		style.IsTextWrapped = true;
		CellArea area = pivotTable.cgrh();
		ApplyStyleToArea(styleIndexGrid, area, pivotTable.cgpo, pivotTable.cgpq, style, false, false,
			TableStyleElementType.HeaderRow, pageArea);
		if (PivotFormatHelper.IsOutlineHiddenFor(pivotTable.RowFields, worksheets.cjet().cisy()))
		{
			CellArea area2 = pivotTable.RowRange;
			ApplyStyleToArea(styleIndexGrid, area2, pivotTable.cgpo, pivotTable.cgpq, style, false, false,
				TableStyleElementType.FirstColumn, pageArea);
		}
	}

	/// <summary>
	/// Merges one explicit pivot format into the grids. It chooses the page grid for areas inside
	/// pageArea, and skips areas that fail the cblp range test or end beyond the grid.
	/// </summary>
	private void ApplyPivotFormat(PivotTableFormat format)
	{
		worksheets.cjet().cisg.aocx();
		// cgsm() is called before cgsj, cgsh and cgsl are read.
		format.cgsm();
		PivotArea pivotArea = format.cgsj;
		PivotAxisType action = format.cgsh;
		Style style = format.cgsl();
		// A format with action None needs no style. Any other action without a style is ignored.
		if (action != PivotAxisType.None && style == null)
		{
			return;
		}

		List<CellArea> list = pivotArea.cgha(false);
		for (int i = 0; i < list.Count; i++)
		{
			CellArea cellArea = list[i];
			if (!cellArea.cblp(1048575, 16383))
			{
				continue;
			}

			int[,] grid = styleIndexGrid;
			int rowOffset = pivotTable.cgpo;
			int columnOffset = pivotTable.cgpq;
			// With page fields, areas inside pageArea go to the page grid. Without page fields,
			// areas reaching past cgpr are dropped.
			if (pivotTable.PageFields.Count > 0)
			{
				if (cellArea.cblp(pageArea))
				{
					grid = pageStyleIndexGrid;
					rowOffset = pageArea.StartRow;
					columnOffset = pageArea.StartColumn;
				}
			}
			else if (cellArea.EndColumn > pivotTable.cgpr)
			{
				continue;
			}

			// Formats whose end lies beyond the grid's rows or columns are skipped.
			if (cellArea.EndRow - rowOffset >= grid.GetLength(0) || cellArea.EndColumn - columnOffset >= grid.GetLength(1))
			{
				continue;
			}

			for (int j = cellArea.StartRow; j <= cellArea.EndRow; j++)
			{
				int gridRow = j - rowOffset;
				for (int k = cellArea.StartColumn; k <= cellArea.EndColumn; k++)
				{
					int gridColumn = k - columnOffset;
					// Action None resets each covered cell to index 0, the base style.
					if (action == PivotAxisType.None)
					{
						grid[gridRow, gridColumn] = 0;
						continue;
					}

					Style merged = CopyStyleAt(grid[gridRow, gridColumn]);
					MergeFormatStyle(merged, style, cellArea, j, k);
					grid[gridRow, gridColumn] = styleTable.FindOrAddStyle(merged);
				}
			}
		}
	}

	/// <summary>
	/// Copies onto target only the properties flagged as modified on source, and places borders
	/// according to the cell's position in area. Font, border, shading, alignment, indent, number
	/// format, wrap and shrink are each handled separately.
	/// </summary>
	private void MergeFormatStyle(Style target, Style source, CellArea area, int row, int column)
	{
		if (source.IsModified(StyleModifyFlag.Font))
		{
			if (source.IsModified(StyleModifyFlag.FontName))
			{
				target.Font.cetl(source.Font.Name, true, source.Font.SchemeType);
			}

			if (source.IsModified(StyleModifyFlag.FontSize))
			{
				target.Font.Size = source.Font.Size;
			}

			if (source.IsModified(StyleModifyFlag.FontColor))
			{
				target.Font.cfev(source.Font);
				target.chyq(StyleModifyFlag.FontColor);
			}

			if (source.IsModified(StyleModifyFlag.FontItalic))
			{
				target.Font.IsItalic = source.Font.IsItalic;
			}

			if (source.IsModified(StyleModifyFlag.FontWeight))
			{
				target.Font.IsBold = source.Font.IsBold;
			}

			if (source.IsModified(StyleModifyFlag.FontUnderline))
			{
				target.Font.Underline = source.Font.Underline;
			}

			if (source.IsModified(StyleModifyFlag.FontScript))
			{
				target.Font.cfel(source.Font.cfeq());
			}

			if (source.IsModified(StyleModifyFlag.FontStrike))
			{
				target.Font.IsStrikeout = source.Font.IsStrikeout;
			}
		}

		if (source.IsModified(StyleModifyFlag.Borders))
		{
			if (source.IsModified(StyleModifyFlag.LeftBorder) &&
			    source.Borders[BorderType.LeftBorder].LineStyle != CellBorderType.None)
			{
				bool apply = true;
				// When source.Borders.cbig is set, each outer border lands only on the matching
				// edge of the area. Without it, every cell gets the border.
				if (source.Borders.cbig)
				{
					apply = column == area.StartColumn;
				}

				if (apply)
				{
					target.Borders[BorderType.LeftBorder].cbid(source.Borders[BorderType.LeftBorder]);
					target.chyq(StyleModifyFlag.LeftBorder);
				}
			}

			if (source.IsModified(StyleModifyFlag.RightBorder) &&
			    source.Borders[BorderType.RightBorder].LineStyle != CellBorderType.None)
			{
				bool apply2 = true;
				if (source.Borders.cbig)
				{
					apply2 = column == area.EndColumn;
				}

				if (apply2)
				{
					target.Borders[BorderType.RightBorder]
						.cbid(source.Borders[BorderType.RightBorder]);
					target.chyq(StyleModifyFlag.RightBorder);
				}
			}

			if (source.IsModified(StyleModifyFlag.TopBorder) &&
			    source.Borders[BorderType.TopBorder].LineStyle != CellBorderType.None)
			{
				bool apply3 = true;
				if (source.Borders.cbig)
				{
					apply3 = row == area.StartRow;
				}

				if (apply3)
				{
					target.Borders[BorderType.TopBorder].cbid(source.Borders[BorderType.TopBorder]);
					target.chyq(StyleModifyFlag.TopBorder);
				}
			}

			if (source.IsModified(StyleModifyFlag.BottomBorder) &&
			    source.Borders[BorderType.BottomBorder].LineStyle != CellBorderType.None)
			{
				bool apply4 = true;
				if (source.Borders.cbig)
				{
					apply4 = row == area.EndRow;
				}

				if (apply4)
				{
					target.Borders[BorderType.BottomBorder]
						.cbid(source.Borders[BorderType.BottomBorder]);
					target.chyq(StyleModifyFlag.BottomBorder);
				}
			}

			if (source.IsModified(StyleModifyFlag.DiagonalUpBorder) &&
			    source.Borders[BorderType.DiagonalUp].LineStyle != CellBorderType.None)
			{
				target.Borders[BorderType.DiagonalUp].cbid(source.Borders[BorderType.DiagonalUp]);
				target.chyq(StyleModifyFlag.DiagonalUpBorder);
			}

			if (source.IsModified(StyleModifyFlag.DiagonalDownBorder) &&
			    source.Borders[BorderType.DiagonalDown].LineStyle != CellBorderType.None)
			{
				target.Borders[BorderType.DiagonalDown].cbid(source.Borders[BorderType.DiagonalDown]);
				target.chyq(StyleModifyFlag.DiagonalDownBorder);
			}

			// An inner horizontal border becomes a top border on every row but the first and a
			// bottom border on every row but the last. For rows 5..7, row 5 gets bottom, row 6
			// gets both, and row 7 gets top.
			if (source.IsModified(StyleModifyFlag.HorizontalBorder) &&
			    source.Borders[BorderType.Horizontal].LineStyle != CellBorderType.None && row >= area.StartRow &&
			    row <= area.EndRow)
			{
				if (row > area.StartRow)
				{
					target.Borders[BorderType.TopBorder]
						.cbid(source.Borders[BorderType.Horizontal]);
					target.chyq(StyleModifyFlag.TopBorder);
				}

				if (row < area.EndRow)
				{
					target.Borders[BorderType.BottomBorder]
						.cbid(source.Borders[BorderType.Horizontal]);
					target.chyq(StyleModifyFlag.BottomBorder);
				}
			}

			// An inner vertical border is placed the same way: a left border after the first
			// column and a right border before the last.
			if (source.IsModified(StyleModifyFlag.VerticalBorder) &&
			    source.Borders[BorderType.Vertical].LineStyle != CellBorderType.None &&
			    column >= area.StartColumn && column <= area.EndColumn)
			{
				if (column > area.StartColumn)
				{
					target.Borders[BorderType.LeftBorder].cbid(source.Borders[BorderType.Vertical]);
					target.chyq(StyleModifyFlag.LeftBorder);
				}

				if (column < area.EndColumn)
				{
					target.Borders[BorderType.RightBorder].cbid(source.Borders[BorderType.Vertical]);
					target.chyq(StyleModifyFlag.RightBorder);
				}
			}
		}

		if (source.IsModified(StyleModifyFlag.CellShading))
		{
			if (target.IsGradient)
			{
				target.IsGradient = false;
			}

			// A source pattern of None does not overwrite a pattern the target already set.
			if (source.IsModified(StyleModifyFlag.Pattern) &&
			    (source.Pattern != BackgroundType.None || !target.IsModified(StyleModifyFlag.Pattern)))
			{
				target.Pattern = source.Pattern;
			}

			if (source.IsModified(StyleModifyFlag.ForegroundColor))
			{
				target.chxw.bfax(source.chxw);
				target.chyq(StyleModifyFlag.ForegroundColor);
				// A foreground colour on a target without a pattern turns the pattern Solid,
				// unless the source also sets a background colour.
				if (target.Pattern == BackgroundType.None &&
				    !source.IsModified(StyleModifyFlag.BackgroundColor))
				{
					target.Pattern = BackgroundType.Solid;
				}
			}

			if (source.IsModified(StyleModifyFlag.BackgroundColor))
			{
				// On a None or Solid target, a background colour is stored as the solid foreground
				// colour (chxw). On a patterned target, it becomes the background colour.
				if (target.Pattern == BackgroundType.None ||
				    target.Pattern == BackgroundType.Solid)
				{
					target.IsGradient = false;
					target.Pattern = BackgroundType.Solid;
					target.chxw.bfax(source.chxv);
					target.chyq(StyleModifyFlag.ForegroundColor);
				}
				else
				{
					target.chxv.bfax(source.chxv);
					target.chyq(StyleModifyFlag.BackgroundColor);
				}
			}
		}

		if (source.IsGradient)
		{
			target.IsGradient = true;
			target.chyz(source.chzb());
			target.chyq(source.chzl());
			target.ForegroundColor = source.ForegroundColor;
			target.chyq(StyleModifyFlag.ForegroundColor);
			target.BackgroundColor = source.BackgroundColor;
			target.chyq(StyleModifyFlag.BackgroundColor);
		}

		if (source.IsModified(StyleModifyFlag.HorizontalAlignment))
		{
			target.HorizontalAlignment = source.HorizontalAlignment;
		}

		if (source.IsModified(StyleModifyFlag.VerticalAlignment))
		{
			target.VerticalAlignment = source.VerticalAlignment;
		}

		if (source.IsModified(StyleModifyFlag.Rotation))
		{
			target.RotationAngle = source.RotationAngle;
		}

		if (source.IsModified(StyleModifyFlag.Indent))
		{
			target.IndentLevel = source.IndentLevel;
		}

		// chyz() is added to the target's indent, with 255 counting as -1, and the result is
		// clamped to 0..255. Target 3 with 2 gives 5, target 3 with 255 gives 2, and target 0 with
		// 255 gives 0.
		if (source.IsModified(StyleModifyFlag.RelativeIndent))
		{
			int indent = target.IndentLevel + ((source.chyz() == 255) ? (-1) : source.chyz());
			indent = ((indent >= 0) ? indent : 0);
			if (indent > 255)
			{
				indent = 255;
			}

			target.IndentLevel = indent;
		}

		// An empty chzf() string means a built-in number, applied through chys. Otherwise the
		// string goes to PivotValueConverter.ApplyNamedStyle.
		if (source.IsModified(StyleModifyFlag.NumberFormat))
		{
			if (string.IsNullOrEmpty(source.chzf()))
			{
				target.chys(source.Number);
			}
			else
			{
				PivotValueConverter.ApplyNamedStyle(source.chzf(), target);
			}
		}

		if (source.IsModified(StyleModifyFlag.WrapText))
		{
			target.IsTextWrapped = source.IsTextWrapped;
		}

		if (source.IsModified(StyleModifyFlag.ShrinkToFit))
		{
			target.ShrinkToFit = source.ShrinkToFit;
		}
	}

	/// <summary>
	/// Counts, among the first count fields, those in compact and outline form, plus the values
	/// field when the cgll checks hold.
	/// </summary>
	internal static int CountCompactFields(PivotFieldCollection fields, int count)
	{
		int result = 0;
		for (int i = 0; i < count && i < fields.Count; i++)
		{
			PivotField pivotField = fields[i];
			if ((pivotField.ShowInCompactForm && pivotField.ShowInOutlineForm) ||
			    (pivotField.IsValuesField && fields.cgll.cgrm() && fields.cgll.cgrn()))
			{
				result++;
			}
		}

		return result;
	}

	/// <summary>
	/// Index 0 yields a new default Style rather than a copy of the table's base style. Indexes
	/// from 1 to styleTable.Count - 1 yield a copy. Any other index returns null.
	/// </summary>
	private Style CopyStyleAt(int styleIndex)
	{
		if (styleIndex == 0)
		{
			return new Style(worksheets);
		}

		Style style = null;
		if (styleIndex > 0 && styleIndex < styleTable.Count)
		{
			style = new Style(worksheets);
			style.chyq(styleTable[styleIndex], null);
		}

		return style;
	}

	/// <summary>
	/// Skips inverted areas, those with start after end in either direction.
	/// </summary>
	internal static void AddIfValid(List<CellArea> result, CellArea area)
	{
		if (area.StartColumn <= area.EndColumn && area.StartRow <= area.EndRow)
		{
			result.Add(area);
		}
	}

	/// <summary>
	/// A filter area exactly two columns wide yields one area, narrowed to the label or value
	/// column. Otherwise it is cut into two-column blocks every third column; for columns 0..4,
	/// that gives blocks 0-1 and 3-4, with labels in 0 and 3 and values in 1 and 4. Whole-table
	/// elements keep both columns of each block.
	/// </summary>
	internal static void AddPageFieldAreas(CellArea area, TableStyleElementType type, List<CellArea> result)
	{
		if (area.StartColumn > area.EndColumn || area.StartRow > area.EndRow)
		{
			return;
		}

		if (area.EndColumn == area.StartColumn + 1)
		{
			switch (type)
			{
				case TableStyleElementType.PageFieldLabels:
					area.EndColumn = area.StartColumn;
					break;
				case TableStyleElementType.PageFieldValues:
					area.StartColumn = area.EndColumn;
					break;
			}

			result.Add(area);
			return;
		}

		for (int i = area.StartColumn; i < area.EndColumn; i += 3)
		{
			CellArea cellArea = CellArea.cblr(area);
			cellArea.StartColumn = i;
			cellArea.EndColumn = i + 1;
			switch (type)
			{
				case TableStyleElementType.PageFieldLabels:
					cellArea.EndColumn = cellArea.StartColumn;
					break;
				case TableStyleElementType.PageFieldValues:
					cellArea.StartColumn = cellArea.EndColumn;
					break;
			}

			result.Add(cellArea);
		}
	}

	/// <summary>
	/// Returns the sheet areas that one table style element covers, or an empty list. Empty layouts
	/// only allow whole-table and page-field elements.
	/// </summary>
	internal static List<CellArea> GetElementAreas(PivotTable table, TableStyleElement element, int stripeGap,
		int[] indents, bool emptyLayout, bool builtInStyle)
	{
		List<CellArea> result = new List<CellArea>();
		if (emptyLayout)
		{
			TableStyleElementType type = element.Type;
			if (type != TableStyleElementType.WholeTable && type != TableStyleElementType.PageFieldLabels &&
			    type != TableStyleElementType.PageFieldValues)
			{
				return result;
			}
		}

		switch (element.Type)
		{
			case TableStyleElementType.WholeTable:
				if (table.PageFields.Count > 0)
				{
					AddPageFieldAreas(table.FilterArea, element.Type, result);
				}

				if (!emptyLayout)
				{
					// The whole-table area spans cgpo..cgpp by cgpq..cgpr. It is added after any
					// page areas and only when the layout is not empty.
					result.Add(CellArea.CreateCellArea(table.cgpo, table.cgpq, table.cgpp, table.cgpr));
				}

				break;
			case TableStyleElementType.PageFieldLabels:
			case TableStyleElementType.PageFieldValues:
				if (table.PageFields.Count > 0)
				{
					AddPageFieldAreas(table.FilterArea, element.Type, result);
				}

				break;
			case TableStyleElementType.FirstColumnStripe:
			case TableStyleElementType.SecondColumnStripe:
				// Stripes start at cgpu, shifted by stripeGap for second stripes, and repeat every
				// Size + stripeGap columns. With cgpu 2, cgpr 9, Size 1 and gap 1, first stripes
				// cover 2, 4, 6 and 8, and second stripes 3, 5, 7 and 9. Row stripes follow the
				// same rule down the rows from cgpt.
				if (table.ShowPivotStyleColumnStripes &&
				    (table.ColumnFields.Count != 0 || table.cgph.Count != 0))
				{
					for (int j = table.cgpu + ((element.Type == TableStyleElementType.SecondColumnStripe)
						     ? stripeGap
						     : 0); j <= table.cgpr; j += element.Size + stripeGap)
					{
						AddIfValid(result,
							CellArea.CreateCellArea(table.cgpt, j, table.cgpp, j + element.Size - 1));
					}
				}

				break;
			case TableStyleElementType.FirstRowStripe:
			case TableStyleElementType.SecondRowStripe:
				if (table.ShowPivotStyleRowStripes &&
				    (table.ColumnFields.Count != 0 || table.cgph.Count != 0))
				{
					for (int i = table.cgpt + ((element.Type == TableStyleElementType.SecondRowStripe)
						     ? stripeGap
						     : 0); i <= table.cgpp; i += element.Size + stripeGap)
					{
						AddIfValid(result,
							CellArea.CreateCellArea(i, table.cgpq, i + (element.Size - 1),
								table.cgpr));
					}
				}

				break;
			case TableStyleElementType.FirstColumn:
				// The first-column area spans all rows from cgpq to cgpu-1. It needs the row
				// header flag, or cgqg unset, and at least one label column.
				if ((table.ShowPivotStyleRowHeader || !table.cgqg) && table.cgpu != table.cgpq)
				{
					CellArea area = CellArea.CreateCellArea(table.cgpo, table.cgpq, table.cgpp,
						table.cgpu - 1);
					result.Add(area);
				}

				break;
			case TableStyleElementType.HeaderRow:
				if ((table.ShowPivotStyleColumnHeader || !table.cgqg) && table.cgpo != table.cgpt)
				{
					CellArea area2 = CellArea.CreateCellArea(table.cgpo, table.cgpq, table.cgpt - 1,
						table.cgpr);
					AddIfValid(result, area2);
				}

				break;
			case TableStyleElementType.FirstHeaderCell:
				// The first header cell spans from cgpo to cgpt-2 over the label columns. It needs
				// both row and column fields.
				if ((table.ShowPivotStyleRowHeader && table.ShowPivotStyleColumnHeader ||
				     !table.cgqg) && table.RowFields.Count != 0 && table.ColumnFields.Count != 0)
				{
					AddIfValid(result,
						CellArea.CreateCellArea(table.cgpo, table.cgpq, table.cgpt - 2, table.cgpu - 1));
				}

				break;
			case TableStyleElementType.FirstSubtotalColumn:
			case TableStyleElementType.SecondSubtotalColumn:
			case TableStyleElementType.ThirdSubtotalColumn:
				// The element's offset from the first of its kind gives the level: 1, 2 or 3.
				AddSubtotalColumnAreas(table, result, element.Type - TableStyleElementType.FirstSubtotalColumn + 1);
				break;
			// One full-width row is added for each blank row line.
			case TableStyleElementType.BlankRow:
			{
				if (table.cgpm == null)
				{
					break;
				}

				for (int line = 0; line < table.cgpm.Count; line++)
				{
					if (table.cgpm[line].GetLineKind() == AxisEntryKind.Blank)
					{
						CellArea area3 = CellArea.CreateCellArea(table.cgpt + line, table.cgpq,
							table.cgpt + line, table.cgpr);
						result.Add(area3);
					}
				}

				break;
			}
			case TableStyleElementType.FirstSubtotalRow:
			case TableStyleElementType.SecondSubtotalRow:
			case TableStyleElementType.ThirdSubtotalRow:
				AddSubtotalRowAreas(table, result, element.Type - TableStyleElementType.FirstSubtotalRow + 1, indents, element);
				break;
			// The last subtotal row uses level 1. GetSubheadingFieldIndexes then picks the
			// second-to-last row field for it.
			case TableStyleElementType.LastSubtotalRow:
				AddSubtotalRowAreas(table, result, 1, indents, element);
				break;
			case TableStyleElementType.FirstColumnSubheading:
			case TableStyleElementType.SecondColumnSubheading:
			case TableStyleElementType.ThirdColumnSubheading:
				AddColumnSubheadingAreas(table, result, element.Type - TableStyleElementType.FirstColumnSubheading + 1, element, builtInStyle);
				break;
			case TableStyleElementType.LastColumnSubheading:
				AddColumnSubheadingAreas(table, result, 1, element, builtInStyle);
				break;
			case TableStyleElementType.FirstRowSubheading:
			case TableStyleElementType.SecondRowSubheading:
			case TableStyleElementType.ThirdRowSubheading:
				AddRowSubheadingAreas(table, result, element.Type - TableStyleElementType.FirstRowSubheading + 1, indents, element, builtInStyle);
				break;
			case TableStyleElementType.LastRowSubheading:
				AddRowSubheadingAreas(table, result, 1, indents, element, builtInStyle);
				break;
			case TableStyleElementType.GrandTotalColumn:
				if (table.ShowRowGrandTotals)
				{
					CellArea area4 = table.cgrj();
					result.Add(area4);
				}

				break;
			case TableStyleElementType.GrandTotalRow:
			case TableStyleElementType.TotalRow:
				if (table.ShowColumnGrandTotals)
				{
					CellArea area5 = table.cgri();
					result.Add(area5);
				}

				break;
		}

		return result;
	}

	/// <summary>
	/// Groups consecutive column lines into header runs for the chosen column fields. Each kept run
	/// yields one area: a single header row for an ordinary run, or a block down to cgpt-1 for a
	/// run of lines where IsKindValidAtLevel holds.
	/// </summary>
	private static void AddColumnSubheadingAreas(PivotTable table, List<CellArea> result, int level,
		TableStyleElement element, bool builtInStyle)
	{
		if (table.cgpn == null || table.ColumnFields.Count < level || !table.ShowPivotStyleColumnHeader)
		{
			return;
		}

		IndexList fieldIndexes = GetSubheadingFieldIndexes(table.ColumnFields, level, element);
		bool matchParent = false;
		if (builtInStyle)
		{
			if (element.Type == TableStyleElementType.LastColumnSubheading)
			{
				matchParent = true;
			}
			else if (element.Type == TableStyleElementType.FirstColumnSubheading &&
			         table.ColumnFields.Count == 1)
			{
				matchParent = true;
			}
		}

		// groupCount numbers the runs in order and drives the Size banding below.
		int groupCount = 0;
		for (int i = 0; i < fieldIndexes.lxt(); i++)
		{
			int fieldIndex = fieldIndexes[i];
			int headerRow = table.cgpt - table.ColumnFields.Count;
			for (int j = 0; j < table.cgpn.Count; j++)
			{
				PivotItemPath path = table.cgpn[j];
				if (path.GetLineKind() == AxisEntryKind.Blank || path.IsCollapsed() || path.GetFieldIndex() <= fieldIndex)
				{
					continue;
				}

				int end = j + 1;
				bool isTotal = false;
				// For lines where IsKindValidAtLevel holds, built-in styles skip the line. Other
				// styles extend the run over following lines at this level.
				if (path.IsKindValidAtLevel(fieldIndex))
				{
					if (builtInStyle)
					{
						continue;
					}

					isTotal = true;
					while (end < table.cgpn.Count)
					{
						path = table.cgpn[end];
						if (path.IsCollapsed() || path.GetFieldIndex() <= fieldIndex || !path.IsKindValidAtLevel(fieldIndex))
						{
							break;
						}

						end++;
					}
				}
				else
				{
					// An ordinary run grows while the next line is not collapsed or blank, lies
					// deeper than this field, and shares this field's prefix. With matchParent,
					// sharing the parent prefix is enough.
					while (end < table.cgpn.Count)
					{
						PivotItemPath next = table.cgpn[end];
						if (next.IsCollapsed() || next.GetLineKind() == AxisEntryKind.Blank || next.GetFieldIndex() <= fieldIndex ||
						    next.IsKindValidAtLevel(fieldIndex) ||
						    !next.MatchesPrefix(path, fieldIndex) && (!matchParent || !next.MatchesPrefix(path, fieldIndex - 1)))
						{
							break;
						}

						end++;
					}
				}

				// Size 0 or 1 keeps every run. Size 2 keeps runs 0, 2, 4 and so on. Any larger
				// Size keeps runs 1, 3, 5 and so on.
				bool apply = element.Size <= 1;
				if (!apply)
				{
					apply = ((element.Size != 2)
						? (groupCount % 2 == 1)
						: ((groupCount & 1) == 0));
				}

				if (apply)
				{
					int endRow = (isTotal ? (table.cgpt - 1) : (headerRow + fieldIndex));
					CellArea area = CellArea.CreateCellArea(headerRow + fieldIndex, j + table.cgpu, endRow,
						end + table.cgpu - 1);
					result.Add(area);
				}

				groupCount++;
				// j jumps to the run's last line, so the loop's increment resumes after the run.
				j = end - 1;
			}
		}
	}

	/// <summary>
	/// Picks which fields an element level applies to. Level 1 is field 0. Levels 2 and 3 alternate
	/// over the inner fields, leaving out the first and the last. Example with 6 fields: level 2
	/// gets {1, 3} and level 3 gets {2, 4}. An element with cigu -1, or a Last subheading, takes
	/// only the last field; LastSubtotalRow takes the second to last.
	/// </summary>
	private static IndexList GetSubheadingFieldIndexes(PivotFieldCollection fields, int level,
		TableStyleElement element)
	{
		IndexList indexes = new IndexList();
		if (element != null)
		{
			if (element.cigu == -1 || element.Type == TableStyleElementType.LastRowSubheading ||
			    element.Type == TableStyleElementType.LastColumnSubheading)
			{
				indexes.lxu(fields.Count - 1);
				return indexes;
			}

			if (element.Type == TableStyleElementType.LastSubtotalRow)
			{
				indexes.lxu(fields.Count - 2);
				return indexes;
			}
		}

		if (level == 1)
		{
			if (fields.Count > 0 || fields.Type == PivotFieldType.Column)
			{
				indexes.lxu(0);
			}

			return indexes;
		}

		int last = fields.Count - 1;
		for (int i = 1; i < last; i++)
		{
			if (i % 2 == 1)
			{
				if (level == 2)
				{
					indexes.lxu(i);
				}
			}
			else if (level == 3)
			{
				indexes.lxu(i);
			}
		}

		return indexes;
	}

	/// <summary>
	/// Builds row-subheading areas for the chosen row fields. For fields not in outline form, and
	/// for LastRowSubheading, each run of lines sharing the field's prefix becomes a single-column
	/// area. For an outline field, each line one level deeper becomes a one-row area.
	/// </summary>
	private static void AddRowSubheadingAreas(PivotTable table, List<CellArea> result, int level,
		int[] indents, TableStyleElement element, bool builtInStyle)
	{
		if (table.cgpm == null || table.RowFields.Count < level || !table.ShowPivotStyleRowHeader)
		{
			return;
		}

		// A non-built-in style with exactly level row fields gets no areas.
		if (!builtInStyle && table.RowFields.Count == level)
		{
			return;
		}

		IndexList fieldIndexes = GetSubheadingFieldIndexes(table.RowFields, level, element);
		bool matchParent = false;
		if (builtInStyle)
		{
			if (element.Type == TableStyleElementType.LastRowSubheading)
			{
				matchParent = true;
			}
			else if (element.Type == TableStyleElementType.FirstRowSubheading &&
			         table.RowFields.Count == 1)
			{
				matchParent = true;
			}
		}

		for (int i = 0; i < fieldIndexes.lxt(); i++)
		{
			int fieldIndex = fieldIndexes[i];
			PivotField pivotField = table.RowFields[fieldIndex];
			for (int j = 0; j < table.cgpm.Count; j++)
			{
				PivotItemPath path = table.cgpm[j];
				if (path.GetLineKind() == AxisEntryKind.Blank || path.IsCollapsed() || path.GetFieldIndex() <= fieldIndex ||
				    path.IsKindValidAtLevel(fieldIndex))
				{
					continue;
				}

				// Blank lines end a run only for LastRowSubheading. Otherwise they pass through
				// the same prefix check as other lines.
				if (!pivotField.ShowInOutlineForm ||
				    element.Type == TableStyleElementType.LastRowSubheading)
				{
					int end = j + 1;
					for (; end < table.cgpm.Count; end++)
					{
						PivotItemPath next = table.cgpm[end];
						if (next.GetLineKind() != AxisEntryKind.Blank)
						{
							if (next.IsCollapsed() || next.GetFieldIndex() <= fieldIndex)
							{
								break;
							}
						}
						else if (element.Type == TableStyleElementType.LastRowSubheading)
						{
							break;
						}

						if (next.IsKindValidAtLevel(fieldIndex) ||
						    !next.MatchesPrefix(path, fieldIndex) && (!matchParent || !next.MatchesPrefix(path, fieldIndex - 1)))
						{
							break;
						}
					}

					int endRow = table.cgpt + end - 1;
					// When the run ends on a blank line and the following line is not one where
					// IsKindValidAtLevel holds at this field, the trailing blank row is left out.
					if (end > 1 && table.cgpm[end - 1].GetLineKind() == AxisEntryKind.Blank &&
					    end < table.cgpm.Count && !table.cgpm[end].IsKindValidAtLevel(fieldIndex))
					{
						endRow--;
					}

					CellArea area = CellArea.CreateCellArea(table.cgpt + j, table.cgpq + fieldIndex - indents[fieldIndex],
						endRow, table.cgpq + fieldIndex - indents[fieldIndex]);
					result.Add(area);
					j = end - 1;
				}
				else if (path.GetFieldIndex() == fieldIndex + 1)
				{
					if (builtInStyle)
					{
						result.Add(CellArea.CreateCellArea(table.cgpt + j, table.cgpq + fieldIndex - indents[fieldIndex],
							table.cgpt + j, table.cgpu - 1));
					}
					else
					{
						result.Add(CellArea.CreateCellArea(table.cgpt + j, table.cgpq + fieldIndex - indents[fieldIndex],
							table.cgpt + j, table.cgpr));
					}
				}
			}
		}
	}

	/// <summary>
	/// Needs more column fields than level. Each column line where IsKindValidAtLevel holds for a
	/// chosen field gets one column, from that field's header row down to cgpp.
	/// </summary>
	private static void AddSubtotalColumnAreas(PivotTable table, List<CellArea> result, int level)
	{
		if (table.cgpn == null || table.ColumnFields.Count <= level)
		{
			return;
		}

		IndexList fieldIndexes = GetSubheadingFieldIndexes(table.ColumnFields, level, null);
		for (int i = 0; i < fieldIndexes.lxt(); i++)
		{
			int fieldIndex = fieldIndexes[i];
			int headerRow = table.cgpt - table.ColumnFields.Count;
			for (int j = 0; j < table.cgpn.Count; j++)
			{
				PivotItemPath path = table.cgpn[j];
				if (!path.IsCollapsed() && path.GetFieldIndex() > fieldIndex && path.IsKindValidAtLevel(fieldIndex))
				{
					result.Add(CellArea.CreateCellArea(headerRow + fieldIndex, j + table.cgpu, table.cgpp,
						j + table.cgpu));
				}
			}
		}
	}

	/// <summary>
	/// Needs more row fields than level. Each row line where IsKindValidAtLevel holds for a chosen
	/// field gets one row, from the field's label column across to cgpr.
	/// </summary>
	private static void AddSubtotalRowAreas(PivotTable table, List<CellArea> result, int level,
		int[] indents, TableStyleElement element)
	{
		if (table.cgpm == null || table.RowFields.Count <= level)
		{
			return;
		}

		IndexList fieldIndexes = GetSubheadingFieldIndexes(table.RowFields, level, element);
		for (int i = 0; i < fieldIndexes.lxt(); i++)
		{
			int fieldIndex = fieldIndexes[i];
			for (int j = 0; j < table.cgpm.Count; j++)
			{
				PivotItemPath path = table.cgpm[j];
				if (!path.IsCollapsed() && path.GetFieldIndex() > fieldIndex && path.IsKindValidAtLevel(fieldIndex))
				{
					CellArea area = CellArea.CreateCellArea(table.cgpt + j, table.cgpq + fieldIndex - indents[fieldIndex],
						table.cgpt + j, table.cgpr);
					result.Add(area);
				}
			}
		}
	}

	/// <summary>
	/// Releases the cache, grids and style table. Clearing the table first empties the collection
	/// this applier built, and ApplyLayout or Render cannot reuse it afterwards.
	/// </summary>
	public void Dispose()
	{
		cellStyleCache = null;
		styleIndexGrid = null;
		pageStyleIndexGrid = null;
		if (styleTable != null)
		{
			styleTable.Clear();
		}
		styleTable = null;
	}
}
