/// <summary>
/// Mutable holder of a byte array with an int offset and count and a long position.
/// </summary>
internal sealed class ByteBuffer
{
    public long Position;
    public int Count;
    public byte[] Data;
    public int Offset;
}
