/// <summary>
/// A plain mutable record of a count, an offset, three dimensions, a size and a length.
/// </summary>
sealed class Metrics
{
    public int Count;
    public long Offset;
    public int Width, Height, Depth;
    public long Size;
    public long Length;
}
