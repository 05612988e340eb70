/// <summary>
/// Holds a buffer's long offset, int size, byte array and capacity together.
/// </summary>
internal sealed class BufferBlock
{
    public long Offset;

    public int Size;

    public byte[] Data;

    public int Capacity;
}
