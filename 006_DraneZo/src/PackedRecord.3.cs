/// <summary>
/// Mutable record of index, count and a long offset that can exceed int range.
/// </summary>
internal sealed class PackedRecord
{
	public int Index;
	public int Count;
	public long Offset;
}
