/// <summary>
/// Table directory record: a tag, then a checksum, an offset and a length, each an unsigned 32-bit
/// value.
/// </summary>
internal sealed class TableRecord5
{
    public string Tag;
    public uint Checksum;
    public uint Offset;
    public uint Length;
}
