/// <summary>
/// Plain mutable record of flags, id, kind, index, count, and a 64-bit offset and length.
/// </summary>
internal sealed class EntryRecord
{
    public int Flags;
    public long Id;
    public int Kind;
    public int Index;
    public int Count;
    public long Offset;
    public long Length;
}
