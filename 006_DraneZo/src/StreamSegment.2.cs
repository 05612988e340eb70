/// <summary>
/// Plain segment record in which Offset and Count are int, while Length and Position are long.
/// </summary>
internal class StreamSegment
{
	public int Offset;

	public long Length;

	public int Count;

	public long Position;
}
