/// <summary>
/// Mutable holder for one chunk: a long offset, an int length, a byte buffer and integer flags.
/// </summary>
internal sealed class ChunkInfo
{
    public long Offset;
    public int Length;
    public byte[] Data;
    public int Flags;
}
