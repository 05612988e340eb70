/*
 * Tracks a run of rows from startRow to endRow with an index and a width, plus layout fields used
 * elsewhere. SplitAreas takes the largest column index in that row range and rewrites each merged
 * area that lies inside the range and touches no marked row. It records each rewritten area in the
 * caller's table, keyed by its top-left cell.
 */
using System.Collections;
using System.Linq;

using Aspose.Cells;

internal sealed class ColumnGroup
{
	public ColumnGroup(int c, RangeTracker e)
	{
		this.index = c;
		this.rangeTracker = e;
	}

	/// <summary>
	/// Returns the largest GetMaxColumnIndex among rows startRow through endRow inclusive, or 0
	/// when none is above 0.
	/// </summary>
	internal int GetMaxRowHeight(Cells c)
	{
		int num = 0;
		for (int i = this.startRow; i <= this.endRow; i++)
		{
			Row row = c.Rows[i];
			if (row.GetMaxColumnIndex() > num)
			{
				num = row.GetMaxColumnIndex();
			}
		}
		return num;
	}

	internal void SplitAreas(Cells c, Hashtable e)
	{
		int num = this.GetMaxRowHeight(c);
		// Nothing changes without a non-negative index, a positive width and a nonzero column
		// bound.
		if (this.index < 0 || this.width <= 0 || num == 0)
		{
			return;
		}
		int count = c.MergedCellAreas.Count;
		for (int i = 0; i < count; i++)
		{
			CellArea cellArea = c.MergedCellAreas[i];
			if (cellArea.StartRow >= this.startRow && cellArea.EndRow <= this.endRow && cellArea.EndColumn < num
				&& this.rangeTracker.GetMarkedRows()[cellArea.StartRow] == null && this.rangeTracker.GetMarkedRows()[cellArea.EndRow] == null)
			{
				c.MergedCellAreas.UpdateArea(cellArea.StartRow, cellArea.StartColumn, cellArea.EndRow - cellArea.StartRow + 1, cellArea.EndColumn - cellArea.StartColumn + 1);
				int num2 = cellArea.EndColumn - cellArea.StartColumn + 1;
				int num3 = 0;
				if (num2 <= this.width)
				{
					num3 = this.width - num2;
				}
				// Example: an area over columns 2..4 is 3 wide; with width 5 the shortfall is 2,
				// and with a bound of 10, EndColumn = 2+10-2 = 10. An area wider than width gets
				// no shortfall.
				cellArea.EndColumn = cellArea.StartColumn + num - num3;
				c.MergedCellAreas.UpdateArea(cellArea);
				e[CellInputWriter.MakeCellKey(cellArea.StartRow, cellArea.StartColumn)] = cellArea;
				// Both the index and the bound drop by one, so the slot just handled is read again
				// on the next pass.
				i--;
				count--;
			}
		}
	}

	internal int GetWidth()
	{
		return this.width;
	}

	internal void SetWidth(int c)
	{
		this.width = c;
	}

	internal int GetIndex()
	{
		return this.index;
	}

	internal int GetStartRow()
	{
		return this.startRow;
	}

	/// <summary>
	/// Keeps endRow no lower than startRow.
	/// </summary>
	internal void SetStartRow(int c)
	{
		this.startRow = c;
		if (this.endRow < c)
		{
			this.endRow = c;
		}
	}

	internal int GetEndRow()
	{
		return this.endRow;
	}

	internal void SetEndRow(int c)
	{
		this.endRow = c;
	}

	internal int GetExtent()
	{
		return this.extent;
	}

	internal void SetExtent(int c)
	{
		this.extent = c;
	}

	private int startRow;

	private int endRow;

	private int index = -1;

	private int width;

	private int extent;

	internal int Level = -1;

	internal Hashtable CellMap;

	private RangeTracker rangeTracker;

	internal int ColumnIndex;

	internal int EndColumnIndex;

	internal int Offset;

	internal int PixelWidth;

	internal int PixelHeight;

	internal Style CellStyle;

	internal readonly ArrayList Entries = new ArrayList();

	internal readonly Hashtable Lookup = new Hashtable();
}
