/// <summary>
/// Value type holding integer X and Y coordinates with one byte of flags.
/// </summary>
internal struct PointRecord2
{
	public int X;

	public int Y;

	public byte Flags;
}
