/*
 * Table entry carrying row and column counts and a one-dimensional integer array of cells.
 */
#pragma warning disable 1591
internal sealed class GridDescriptor : TableEntry
{
	public int Rows;

	public int Columns;

	public int[] Cells;
}
