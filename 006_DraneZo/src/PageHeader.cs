/// <summary>
/// Mutable header record holding an id, offsets, a length, flags, start and end positions, width,
/// height and depth, a type, and a data offset and length. Offsets and positions are long, while
/// lengths other than DataLength are int.
/// </summary>
internal sealed class PageHeader
{
	public int Id;
	public long Offset;
	public int Length;
	public int Flags;
	public long Start;
	public long End;
	public int Width;
	public int Height;
	public int Depth;
	public long DataOffset;
	public int Type;
	public long DataLength;
}
