/// <summary>
/// Pixel width and height as ints and a depth held in a byte.
/// </summary>
internal struct PixelInfo
{

    public int Width;

    public int Height;

    public byte Depth;
}
