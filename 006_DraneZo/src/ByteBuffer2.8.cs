/// <summary>
/// Holds a single public byte array, Data, with no separate length or offset tracked.
/// </summary>
internal sealed class ByteBuffer2
{
	public byte[] Data;
}
