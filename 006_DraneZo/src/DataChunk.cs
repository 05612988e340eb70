/// <summary>
/// Plain mutable holder pairing a byte buffer with a long offset, an int count and an int index.
/// </summary>
internal sealed class DataChunk
{
    public long Offset;
    public int Count;
    public byte[] Bytes;
    public int Index;
}
