/*
 * Reads text from the first column of a rectangular cell area on a worksheet. A one-cell area
 * yields a single value from that cell. A larger area yields one value per row below its start
 * row, so callers read indexes from zero to GetRowCount minus one. Empty or missing cells read as
 * null.
 */
using Aspose.Cells;

namespace Aspose.Cells.Cells.Importing
{
	internal sealed class CellAreaReader
	{
		[FieldFlagAttribute]
		private Worksheet worksheet;

		private CellArea area;

		internal CellAreaReader(Worksheet worksheet, int startRow, int startColumn, int endRow, int endColumn)
		{
			this.worksheet = worksheet;
			area = default(CellArea);
			area.StartRow = startRow;
			area.StartColumn = startColumn;
			area.EndRow = endRow;
			area.EndColumn = endColumn;
		}

		internal Worksheet GetWorksheet()
		{
			return worksheet;
		}

		internal CellArea GetArea()
		{
			return area;
		}

		internal int GetRowCount()
		{
			if (IsSingleCell())
			{
				return 1;
			}
			// Counts only the rows after the start row; for example, StartRow 2 and EndRow 5 give
			// 3.
			return area.EndRow - area.StartRow;
		}

		internal string GetStringValue(int index)
		{
			int num;
			if (IsSingleCell())
			{
				num = area.StartRow;
			}
			else
			{
				// Skips the start row: with StartRow 2, index 0 reads row 3.
				num = area.StartRow + 1 + index;
			}
			Cell cell = worksheet.Cells.cbmz(num, area.StartColumn, raiseDirtyFlags: true);
			if (HasText(cell))
			{
				return cell.StringValue;
			}
			return null;
		}

		internal bool HasData()
		{
			if (IsSingleCell())
			{
				return HasText(worksheet.Cells.cbmz(area.StartRow, area.StartColumn, raiseDirtyFlags: true));
			}
			// Larger areas are assumed to hold data without checking any cell.
			return true;
		}

		private bool IsSingleCell()
		{
			if (area.StartRow == area.EndRow)
			{
				return area.StartColumn == area.EndColumn;
			}
			return false;
		}

		private static bool HasText(Cell cell)
		{
			if (cell == null)
			{
				return false;
			}
			string stringValue = cell.StringValue;
			if (stringValue == null || stringValue.Length == 0)
			{
				return false;
			}
			return true;
		}
	}
}
