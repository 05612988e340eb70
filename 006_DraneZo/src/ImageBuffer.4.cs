/// <summary>
/// Holds a byte array with an int offset and length and a long position.
/// </summary>
internal sealed class ImageBuffer
{
	public byte[] Data;
	public int Offset;
	public int Length;
	public long Position;
}
