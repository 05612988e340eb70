/// <summary>
/// Plain mutable value type holding two integer coordinates and a one-byte kind tag.
/// </summary>
internal struct CellCoordinate
{
	public int X;

	public int Y;

	public byte Kind;
}
