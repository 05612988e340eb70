/// <summary>
/// Wraps a byte array in one mutable public field; holders share the array reference.
/// </summary>
internal sealed class ByteBuffer
{
	public byte[] Data;
}
