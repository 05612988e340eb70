/*
 * Builds jagged integer grids from row and column strings, optionally with a count.
 */
#pragma warning disable 1591
internal interface IGridLayout
{
	bool IsEnabled();
	int[][] GetLayoutGrid(IStringBuffer buffer, string rows, string columns, int count);
	int[][] GetLayoutGrid(IStringBuffer buffer, string rows, string columns);
}
