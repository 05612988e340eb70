/// <summary>
/// Mutable value type locating a cell by row, column and a byte level.
/// </summary>
internal struct CellPosition
{
	public int Row;

	public int Column;

	public byte Level;
}
