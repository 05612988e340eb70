/// <summary>
/// Mutable header fields: int width, height, depth and count, plus long size, position and length.
/// </summary>
internal sealed class StreamHeader
{
    public int Width;
    public long Size;
    public int Height;
    public int Depth;
    public int Count;
    public long Position;
    public long Length;
}
