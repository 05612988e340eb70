/*
 * Steps through the cells covered by a list of cell areas, one cell per IsValid call, and consumes
 * the list as it goes: areas that are finished are removed from the caller's own list. The current
 * row is read through Minimum and the current column through Maximum. GetCurrentIndex gives the
 * list index of the area chosen for that cell. Call IsValid before the first read; its first call
 * starts at the first cell of the last area in the list.
 */
using Aspose.Cells;

internal class CellAreaEnumerator : ICellIterator
{
	protected readonly CellAreaList areas;

	private int currentRow = -1;

	private int currentColumn = -1;

	private int areaIndex;

	private CellArea currentArea;

	internal CellAreaEnumerator(CellAreaList areas)
	{
		if (areas == null)
		{
			// A null list leaves the index at -1, so IsValid returns false at once and never
			// touches the list.
			areaIndex = -1;
		}
		this.areas = areas;
	}

	internal int GetCurrentIndex()
	{
		return areaIndex;
	}

	[global::System.Runtime.CompilerServices.SpecialName]
	public int Minimum()
	{
		return currentRow;
	}

	[global::System.Runtime.CompilerServices.SpecialName]
	public int Maximum()
	{
		return currentColumn;
	}

	public bool IsValid()
	{
		if (areaIndex < 0)
		{
			return false;
		}
		if (currentRow < 0)
		{
			areaIndex = areas.GetCount() - 1;
			currentArea = areas[areaIndex];
			currentRow = currentArea.StartRow;
			currentColumn = currentArea.StartColumn;
			return true;
		}
		currentArea = areas[areaIndex];
		int nextColumn = ++currentColumn;
		if (nextColumn <= currentArea.EndColumn)
		{
			return true;
		}
		if (currentRow == currentArea.EndRow)
		{
			RemoveArea(areaIndex);
		}
		areaIndex = -1;
		// This is the starting value for the search. Each area then proposes the first cell it
		// holds at or after the advanced position, and the smallest row wins, then the smallest
		// column.
		int bestRow = 1048576;
		int bestColumn = 0;
		for (int index = areas.GetCount() - 1; index > -1; index--)
		{
			CellArea cellArea = areas[index];
			currentArea = cellArea;
			// This early return relies on areas at lower indexes starting on this row or later, so
			// none of them can come before the best cell already found.
			if (cellArea.StartRow > bestRow)
			{
				currentRow = bestRow;
				currentColumn = bestColumn;
				return true;
			}
			if (cellArea.EndRow < currentRow)
			{
				RemoveArea(index);
				continue;
			}
			if (cellArea.EndRow == currentRow)
			{
				if (cellArea.EndColumn < currentColumn)
				{
					RemoveArea(index);
					continue;
				}
				if (cellArea.StartColumn <= currentColumn)
				{
					areaIndex = index;
					return true;
				}
				if (bestRow > currentRow)
				{
					areaIndex = index;
					bestRow = currentRow;
					bestColumn = cellArea.StartColumn;
				}
				else if (bestColumn > cellArea.StartColumn)
				{
					areaIndex = index;
					bestColumn = cellArea.StartColumn;
				}
				continue;
			}
			if (cellArea.StartRow <= currentRow)
			{
				if (cellArea.StartColumn <= currentColumn && cellArea.EndColumn >= currentColumn)
				{
					areaIndex = index;
					return true;
				}
				// Example: at position (row 2, column 3), an area spanning rows 2-3 and columns
				// 1-2 proposes (3, 1), which is the first column of the next row.
				int candidateRow = cellArea.StartColumn > currentColumn ? currentRow : currentRow + 1;
				if (bestRow > candidateRow)
				{
					areaIndex = index;
					bestRow = candidateRow;
					bestColumn = cellArea.StartColumn;
				}
				else if (bestRow == candidateRow && bestColumn > cellArea.StartColumn)
				{
					areaIndex = index;
					bestColumn = cellArea.StartColumn;
				}
			}
			else if (bestRow > cellArea.StartRow)
			{
				areaIndex = index;
				bestRow = cellArea.StartRow;
				bestColumn = cellArea.StartColumn;
			}
			else if (bestRow == cellArea.StartRow && bestColumn > cellArea.StartColumn)
			{
				areaIndex = index;
				bestColumn = cellArea.StartColumn;
			}
		}
		if (areaIndex < 0)
		{
			return false;
		}
		currentRow = bestRow;
		currentColumn = bestColumn;
		return true;
	}

	private void RemoveArea(int index)
	{
		areas.RemoveAt(index);
	}
}
