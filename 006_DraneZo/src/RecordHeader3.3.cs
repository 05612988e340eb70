/// <summary>
/// Mutable record of public fields: flags and version are int, offset, length and checksum are
/// long, and the index list and int buffer have no initializer, so they are null until assigned.
/// </summary>
internal sealed class RecordHeader3
{
    public int Flags;
    public long Offset;
    public int Version;
    public System.Collections.Generic.List<int> Indices;
    public int[] Buffer;
    public long Length;
    public long Checksum;
}
