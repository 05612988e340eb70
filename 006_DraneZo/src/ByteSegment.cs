/// <summary>
/// Wraps a byte array with a start offset and an inclusive end index. The one-argument form spans
/// the whole array, so an empty array gives end index -1. The indexer reads the array directly, not
/// relative to offset.
/// </summary>
sealed class ByteSegment
{
    private byte[] buffer;
    private int offset;
    private int endIndex;
    public ByteSegment(byte[] buffer)
    {
        this.buffer = buffer;
        offset = 0;
        endIndex = buffer.Length - 1;
    }
    public ByteSegment(byte[] buffer, int offset, int endIndex)
    {
        this.buffer = buffer;
        this.offset = offset;
        this.endIndex = endIndex;
    }
    [System.Runtime.CompilerServices.IndexerName("hhmm")]
    public byte this[int index]
    {
        get
        {
            return buffer[index];
        }
    }
    public byte[] GetBuffer()
    {
        return buffer;
    }
    public int GetOffset()
    {
        return offset;
    }
    public int GetEndIndex()
    {
        return endIndex;
    }
}
