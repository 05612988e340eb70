/// <summary>
/// Labeled image size with unsigned width, height and depth fields.
/// </summary>
internal sealed class ImageInfo
{
    public string Label;
    public uint Width;
    public uint Height;
    public uint Depth;
}
