/// <summary>
/// Reports the row count and column count of a grid.
/// </summary>
internal interface IGridSize
{
	int GetRowCount();
	int GetColumnCount();
}
