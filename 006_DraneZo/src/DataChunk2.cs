/// <summary>
/// Holds a byte buffer with its count, flags and a timestamp.
/// </summary>
internal sealed class DataChunk2
{
    public long Timestamp;

    public int Flags;

    public byte[] Buffer;

    public int Count;
}
