/// <summary>
/// Buffer record with a long offset, an int count, a byte array and int flags, all public fields.
/// </summary>
internal sealed class StreamBuffer
{
	public long Offset;
	public int Count;
	public byte[] Data;
	public int Flags;
}
