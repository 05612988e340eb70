/// <summary>
/// Plain span with int index and size plus long offset and length.
/// </summary>
internal class Span2
{
	public int Index;

	public long Offset;

	public int Size;

	public long Length;
}
