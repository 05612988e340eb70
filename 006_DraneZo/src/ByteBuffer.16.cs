/// <summary>
/// Holds one public, mutable byte array with no length or ownership checks.
/// </summary>
internal sealed class ByteBuffer
{
	public byte[] Data;
}
