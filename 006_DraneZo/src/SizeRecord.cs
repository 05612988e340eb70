/// <summary>
/// Mutable set of index, count, offset, position, start, end, size, capacity and limit values, plus
/// integer flags, mode, kind and level.
/// </summary>
internal sealed class SizeRecord

{
	public int Index;

	public long Offset;

	public int Count;

	public long Position;

	public long Start;

	public long End;

	public long Size;

	public long Capacity;

	public long Limit;

	public int Flags;

	public int Mode;

	public int Kind;

	public int Level;

}
