/*
 * Holds a list of rectangular cell areas, an active cell, and the index of the area that contains
 * the active cell; AddArea and SelectCell are the two ways areas enter the list.
 */
using Aspose.Cells;
using System.Collections;

internal sealed class CellRangeSelection
{
	private byte kind;

	private int row;

	private short column;

	private short areaIndex;

	private ArrayList areas;

	internal CellRangeSelection(int selectionKind)
	{
		kind = (byte)selectionKind;
		areas = new ArrayList();
	}

	/// <summary>
	/// With replace false the area is only appended and the active cell stays where it was; with
	/// replace true the list is emptied first and the active cell moves to the new area's top-left
	/// corner.
	/// </summary>
	internal void AddArea(int startRow, int startColumn, int rowCount, int columnCount, bool replace)
	{
		if (replace)
		{
			areas.Clear();
		}
		// End row and column are inclusive, so a start of (2,3) with 1 row and 4 columns covers
		// row 2 and columns 3 to 6.
		CellArea value = CellArea.CreateCellArea(startRow, startColumn, startRow + rowCount - 1, startColumn + columnCount - 1);
		areas.Add(value);
		if (replace)
		{
			row = startRow;
			column = (short)startColumn;
		}
	}

	/// <summary>
	/// The active cell is recorded even when it lies outside every area: areaIndex then points at a
	/// new one-cell area appended at the end, so selecting the same cell again finds that area.
	/// </summary>
	internal void SelectCell(int cellRow, int cellColumn)
	{
		row = cellRow;
		column = (short)cellColumn;
		areaIndex = -1;
		for (int i = 0; i < areas.Count; i++)
		{
			CellArea cellArea = (CellArea)areas[i];
			if ((cellRow < cellArea.StartRow) || (cellRow > cellArea.EndRow) || (cellColumn < cellArea.StartColumn) || (cellColumn > cellArea.EndColumn))
			{
				continue;
			}
			areaIndex = (short)i;
			break;
		}
		if (areaIndex == -1)
		{
			CellArea cellArea2 = default(CellArea);
			cellArea2.StartRow = cellRow;
			cellArea2.EndRow = cellRow;
			cellArea2.StartColumn = cellColumn;
			cellArea2.EndColumn = cellColumn;
			areaIndex = (short)areas.Count;
			areas.Add(cellArea2);
		}
	}

	internal byte GetKind()
	{
		return kind;
	}

	internal void SetKind(byte value)
	{
		kind = value;
	}

	public ArrayList GetAreas()
	{
		return areas;
	}

	public void SetAreas(ArrayList value)
	{
		areas = value;
	}

	internal int GetRow()
	{
		return row;
	}

	internal void SetRow(int value)
	{
		row = value;
	}

	internal int GetColumn()
	{
		return column;
	}

	internal void SetColumn(int value)
	{
		column = (short)value;
	}

	internal string GetCellName()
	{
		return CellsHelper.CellIndexToName(row, column);
	}

	internal int GetAreaIndex()
	{
		return areaIndex;
	}

	internal void SetAreaIndex(int value)
	{
		areaIndex = (short)value;
	}

	internal void CopyFrom(CellRangeSelection source)
	{
		column = source.column;
		areaIndex = source.areaIndex;
		row = source.row;
		kind = source.kind;
		// CellArea is a struct, so the cast and Add place an independent copy in a fresh list, and
		// later edits to either selection's list do not reach the other.
		areas = new ArrayList();
		for (int i = 0; i < source.areas.Count; i++)
		{
			areas.Add((CellArea)source.areas[i]);
		}
	}
}
