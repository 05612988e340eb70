/// <summary>
/// Sealed wrapper around one public byte array field, Data, which any caller can read or replace.
/// </summary>
internal sealed class ByteBuffer
{
	public byte[] Data;
}
