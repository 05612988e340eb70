/// <summary>
/// Mutable holder with no behaviour, made of two public int fields and a public long Length.
/// </summary>
internal sealed class SegmentInfo
{
	public int Index;

	public int Count;

	public long Length;
}
