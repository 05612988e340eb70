/// <summary>
/// Mutable header of id, length, offset, width, height, depth and stride fields.
/// </summary>
internal sealed class RecordHeader2
{
    public int Id;

    public long Length;

    public int Offset;

    public int Width;

    public int Height;

    public int Depth;

    public int Stride;
}
