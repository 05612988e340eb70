/*
 * Int collection with a grid shape: row and column counts, a cell index by position, and cell text
 * by row and column.
 */
#pragma warning disable CS1591
internal interface IGridSettings : IIntCollection
{
	int GetRowCount();

	void SetRowCount(int count);

	int GetColumnCount();

	void SetColumnCount(int count);

	int GetCellIndex(int position);

	string GetCellText(int row, int column);
}
#pragma warning restore CS1591
