/// <summary>
/// Holds an offset with a first and a last ushort bound, plus head and tail records that Head and
/// Tail expose for reading.
/// </summary>
internal sealed class RangeEntry
{
    private long offset;

    private ushort start;

    private ushort end;

    private StructRecord head;

    private StructRecord tail;

    public RangeEntry(long entryOffset, ushort first, ushort last)
    {
        offset = entryOffset;
        start = first;
        end = last;
    }

    public StructRecord Head()
    {
        return head;
    }

    public StructRecord Tail()
    {
        return tail;
    }
}
