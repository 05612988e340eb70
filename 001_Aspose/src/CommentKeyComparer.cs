/*
 * Orders cell-name strings row first, then column, using CellsHelper.CellNameToIndex. Example:
 * "B3" sorts before "A4" because its row is smaller.
 */
using System.Collections;
using Aspose.Cells;

internal sealed class CommentKeyComparer : IComparer
{
	public CommentKeyComparer()
	{
	}

	public int Compare(object x, object y)
	{
		string text = (string)x;
		string text2 = (string)y;
		int row1, column1, row2, column2;
		CellsHelper.CellNameToIndex(text, out row1, out column1);
		CellsHelper.CellNameToIndex(text2, out row2, out column2);
		if (row1 != row2)
		{
			return row1.CompareTo(row2);
		}
		return column1.CompareTo(column2);
	}
}
