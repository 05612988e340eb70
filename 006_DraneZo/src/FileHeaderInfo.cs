/// <summary>
/// Plain mutable record of twelve public fields, seven ints and five longs for offsets and size,
/// all zero by default and with no logic tying them together.
/// </summary>
internal sealed class FileHeaderInfo
{
    public int Version;

    public long Offset;

    public int Flags;

    public int Length;

    public long StartOffset;

    public long EndOffset;

    public int Width;

    public int Height;

    public int BitsPerComponent;

    public long DataOffset;

    public int Index;

    public long Size;
}
