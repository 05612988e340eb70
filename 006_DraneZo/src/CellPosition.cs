/*
 * Mutable value type pairing a row and a column with a one-byte kind tag.
 */
#pragma warning disable 1591
internal struct CellPosition
{
	public int Row;

	public int Column;

	public byte Kind;
}
