/// <summary>
/// Mutable record of public fields with no behaviour: offsets and lengths are long, while flags,
/// type, size, index, count and checksum are int, so any code that reads or writes these headers
/// sets and checks every field itself.
/// </summary>
internal sealed class ChunkHeader
{
    public int Flags;
    public long Offset;
    public int Type;
    public int Size;
    public long DataOffset;
    public long DataLength;
    public int Index;
    public int Count;
    public int Reserved;
    public long Timestamp;
    public int Checksum;
    public long NextOffset;
}
