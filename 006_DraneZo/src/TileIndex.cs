/// <summary>
/// Value type locating a tile by row, column and byte level; assignment copies it.
/// </summary>
internal struct TileIndex
{
	public int Row;
	public int Column;
	public byte Level;
}
