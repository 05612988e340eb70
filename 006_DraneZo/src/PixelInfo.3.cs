/// <summary>
/// Pixel position with an alpha byte ranging from 0 to 255.
/// </summary>
struct PixelInfo
{
    public int X;
    public int Y;
    public byte Alpha;
}
