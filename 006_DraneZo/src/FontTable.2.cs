/// <summary>
/// Plain mutable record of table data: version, flags, offset, an entry list, a value array, start
/// position and length.
/// </summary>
internal sealed class FontTable
{
    public int Version;
    public long Offset;
    public int Flags;
    public System.Collections.Generic.List<int> Entries;
    public int[] Values;
    public long StartPosition;
    public long TableLength;
}
