/// <summary>
/// Record holding an index, an offset, flags, a size, a kind, and start and end positions.
/// </summary>
internal sealed class TimeRecord
{
	public int Index;
	public long Offset;
	public int Flags;
	public int Size;
	public int Kind;
	public long Start;
	public long End;
}
