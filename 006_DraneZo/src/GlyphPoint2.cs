/// <summary>
/// Value type holding one point as integer X and Y plus a byte of flags; because it is a struct,
/// assigning it copies all three fields.
/// </summary>
internal struct GlyphPoint2
{
	public int X;
	public int Y;
	public byte Flags;
}
