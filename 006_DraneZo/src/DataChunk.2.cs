/// <summary>
/// Mutable holder of a long, a byte array and two ints; the class itself enforces no relation
/// between Count, Offset and Data.
/// </summary>
internal sealed class DataChunk
{
	public long Timestamp;

	public int Count;

	public byte[] Data;

	public int Offset;
}
