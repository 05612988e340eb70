/// <summary>
/// Holds one public byte array field that starts out null.
/// </summary>
internal sealed class ByteBuffer
{
	public byte[] Data = null;
}
