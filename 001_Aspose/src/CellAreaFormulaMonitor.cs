/*
 * Adjusts formula references when a cell area is deleted and the cells beyond it shift up or left.
 * It builds on ReferenceShiftRule, which shifts a target area by a row or column offset. The
 * constructors derive that offset from the deleted area's size. The overrides intercept references
 * that fall inside the deleted area or straddle its edge before handing the rest to the base rule.
 * Clipped bounds are written back through the shared token reader, and each clip raises at most
 * one Area change while the notify flags stay cleared.
 */
using Aspose.Cells;

using Aspose.Cells.Tables;

internal sealed class CellAreaFormulaMonitor : ReferenceShiftRule
{
	private readonly Aspose.Cells.CellArea area;

	/// <summary>
	/// When both areas start on the same row, the shift is leftward by the deleted column count;
	/// otherwise it is upward by the deleted row count. For example, deleting three rows shifts by
	/// -3 rows and 0 columns.
	/// </summary>
	internal CellAreaFormulaMonitor(FormulaTokenReader reader, EvalContext2 context, Aspose.Cells.CellArea deletedArea, Aspose.Cells.CellArea targetArea, int sheetIndex, Aspose.Cells.AbstractFormulaChangeMonitor monitor)
		: base(reader, context, targetArea, (deletedArea.StartRow == targetArea.StartRow) ? 0 : (-deletedArea.RowCount()), (deletedArea.StartRow == targetArea.StartRow) ? (-deletedArea.ColumnCount()) : 0, sheetIndex, monitor)
	{
		area = deletedArea;
	}
	/// <summary>
	/// The target area begins just past the deleted area, below it when shiftUp is true and to its
	/// right otherwise, and runs to the bound the reader returns.
	/// </summary>
	internal CellAreaFormulaMonitor(FormulaTokenReader reader, EvalContext2 context, Aspose.Cells.CellArea deletedArea, bool shiftUp, int sheetIndex, Aspose.Cells.AbstractFormulaChangeMonitor monitor)
		: base(reader, context, shiftUp ? Aspose.Cells.CellArea.CreateCellArea(deletedArea.EndRow + 1, deletedArea.StartColumn, reader.ReadInt16(), deletedArea.EndColumn) : Aspose.Cells.CellArea.CreateCellArea(deletedArea.StartRow, deletedArea.EndColumn + 1, deletedArea.EndRow, reader.ReadInt32()), shiftUp ? (-deletedArea.RowCount()) : 0, shiftUp ? 0 : (-deletedArea.ColumnCount()), sheetIndex, monitor)
	{
		area = deletedArea;
	}
	protected override bool TryShiftCell(int row, int column)
	{
		if (row < 0)
		{
			row = reader.ReadCount();
		}
		// A table's first data row is left alone when the deletion starts on that same row.
		if (ReferenceState.CurrentAction == ActionKind.Table)
		{
			ListObject table = ReferenceState.CurrentObject as ListObject;
			if (table != null)
			{
				int dataStartRow = (table.ShowHeaderRow ? (table.StartRow + table.GetHeaderRowCount()) : table.StartRow);
				if (dataStartRow == row && area.StartRow == dataStartRow)
				{
					return false;
				}
			}
		}
		// A single-cell reference inside the deleted area returns true without reaching the base
		// rule.
		if (area.ContainsRow(row))
		{
			if (column < 0)
			{
				column = reader.ReadFlags();
			}
			if (area.ContainsColumn(column))
			{
				return true;
			}
		}
		return base.TryShiftCell(row, column);
	}
	protected override bool TryShiftColumnArea(CellRange range)
	{
		if (area.ContainsRow(range.StartRow()))
		{
			if (area.ContainsColumn(range.StartColumn()))
			{
				return true;
			}
		}
		return base.TryShiftColumnArea(range);
	}
	protected override bool TryShiftArea(CellRange range)
	{
		range = AdjustRange(range, true);
		if (range == null)
		{
			return true;
		}
		return base.TryShiftArea(range);
	}
	protected override bool TryShiftRowArea(CellRange range)
	{
		range = AdjustRange(range, false);
		if (range == null)
		{
			return true;
		}
		return base.TryShiftRowArea(range);
	}
	/// <summary>
	/// Trims a range that overlaps the deleted area along one edge. It returns null when the range
	/// lies wholly inside, the range unchanged for whole-row or whole-column spans or when there is
	/// no overlap, and otherwise a copy with one bound moved past the deleted block.
	/// </summary>
	private CellRange AdjustRange(CellRange range, bool writeAbsolute)
	{
		Aspose.Cells.CellArea deleted = area;
		FormulaTokenReader tokenReader = reader;
		if (deleted.ContainsRow(range.StartRow()))
		{
			if (deleted.ContainsRow(range.EndRow()))
			{
				if (deleted.ContainsColumn(range.StartColumn()))
				{
					if (deleted.ContainsColumn(range.EndColumn()))
					{
						return null;
					}
					if (range.StartColumn() == 0 && range.EndColumn() == tokenReader.ReadInt32())
					{
						return range;
					}
					tokenReader.AdvanceTokenBy(-tokenReader.ReadSheetIndex());
					// For a reversed range the start moves before the block instead; with deleted
					// columns 2–4, a range from column 3 to 8 gets start column 5.
					int newStartColumn = ((range.EndColumn() >= range.StartColumn()) ? (deleted.EndColumn + 1) : (deleted.StartColumn - 1));
					// Relative bounds in a row-area shift get the old-minus-new difference, such
					// as 3 - 5 = -2; other cases write the absolute column with -1 in the other
					// slots.
					if (!writeAbsolute && !range.IsStartColumnAbsolute())
					{
						tokenReader.SetArea(0, range.StartColumn() - newStartColumn, 0, 0);
					}
					else
					{
						tokenReader.WriteArea(-1, newStartColumn, -1, -1);
					}
					// Raising once and clearing both flags keeps later trims from reporting the
					// change again.
					if (notifyCellChange || notifyRangeChange)
					{
						RaiseChange(ChangeFlags.Area);
						notifyRangeChange = (notifyCellChange = false);
					}
					return range.WithBounds(range.StartRow(), newStartColumn, range.EndRow(), range.EndColumn());
				}
				if (deleted.ContainsColumn(range.EndColumn()))
				{
					if (range.StartColumn() == 0 && range.EndColumn() == tokenReader.ReadInt32())
					{
						return range;
					}
					tokenReader.AdvanceTokenBy(-tokenReader.ReadSheetIndex());
					int newEndColumn = ((range.EndColumn() >= range.StartColumn()) ? (deleted.StartColumn - 1) : (deleted.EndColumn + 1));
					if (!writeAbsolute && !range.IsEndColumnAbsolute())
					{
						tokenReader.SetArea(0, 0, 0, range.EndColumn() - newEndColumn);
					}
					else
					{
						tokenReader.WriteArea(-1, -1, -1, newEndColumn);
					}
					if (notifyCellChange || notifyRangeChange)
					{
						RaiseChange(ChangeFlags.Area);
						notifyRangeChange = (notifyCellChange = false);
					}
					return range.WithBounds(range.StartRow(), range.StartColumn(), range.EndRow(), newEndColumn);
				}
			}
			else if (deleted.ContainsColumn(range.StartColumn()) && deleted.ContainsColumn(range.EndColumn()))
			{
				if (range.StartRow() == 0 && range.EndRow() == tokenReader.ReadInt16())
				{
					return range;
				}
				tokenReader.AdvanceTokenBy(-tokenReader.ReadSheetIndex());
				int newStartRow = ((range.EndRow() >= range.StartRow()) ? (deleted.EndRow + 1) : (deleted.StartRow - 1));
				if (!writeAbsolute && !range.IsStartRowAbsolute())
				{
					tokenReader.SetArea(range.StartRow() - newStartRow, 0, 0, 0);
				}
				else
				{
					tokenReader.WriteArea(newStartRow, -1, -1, -1);
				}
				if (notifyCellChange || notifyRangeChange)
				{
					RaiseChange(ChangeFlags.Area);
					notifyRangeChange = (notifyCellChange = false);
				}
				return range.WithBounds(newStartRow, range.StartColumn(), range.EndRow(), range.EndColumn());
			}
		}
		else if (range.StartRow() != 0 || range.EndRow() != tokenReader.ReadInt16())
		{
			// Only the end row lies in the deleted rows here, so the range is cut back to the row
			// just above the block.
			if (deleted.ContainsRow(range.EndRow()) && deleted.ContainsColumn(range.StartColumn()) && deleted.ContainsColumn(range.EndColumn()))
			{
				tokenReader.AdvanceTokenBy(-tokenReader.ReadSheetIndex());
				int newEndRow = ((range.EndRow() >= range.StartRow()) ? (deleted.StartRow - 1) : (deleted.EndRow + 1));
				if (!writeAbsolute && !range.IsEndRowAbsolute())
				{
					tokenReader.SetArea(0, 0, range.EndRow() - newEndRow, 0);
				}
				else
				{
					tokenReader.WriteArea(-1, -1, newEndRow, -1);
				}
				if (notifyCellChange || notifyRangeChange)
				{
					RaiseChange(ChangeFlags.Area);
					notifyRangeChange = (notifyCellChange = false);
				}
				return range.WithBounds(range.StartRow(), range.StartColumn(), newEndRow, range.EndColumn());
			}
		}
		return range;
	}
	/// <summary>
	/// A table counts as affected only when the deleted area covers all its columns and both its
	/// first and last rows.
	/// </summary>
	protected override bool TryShiftTable(Aspose.Cells.CellArea tableArea, ListObject table)
	{
		if (area.ContainsColumns(tableArea))
		{
			if (area.ContainsRow(table.StartRow))
			{
				return area.ContainsRow(table.EndRow);
			}
		}
		return false;
	}
}
