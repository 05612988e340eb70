/// <summary>
/// Mutable header fields: id, offset, flags, size, count, checksum and timestamp.
/// </summary>
internal sealed class RecordHeader {
    public int Id;
    public long Offset;
    public int Flags;
    public int Size;
    public int Count;
    public long Checksum;
    public long Timestamp;
}
