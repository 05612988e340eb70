/// <summary>
/// Record header fields: kind, a long offset, length, flags, version, count and index.
/// </summary>
internal sealed class RecordHeader2 {
    public int Kind;
    public long Offset;
    public int Length;
    public int Flags;
    public int Version;
    public int Count;
    public int Index;
};
