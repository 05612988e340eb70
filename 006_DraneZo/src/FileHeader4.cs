/// <summary>
/// Mutable record holding a short index, bounds, a width and raw data bytes.
/// </summary>
internal class FileHeader4
{
    public short Index;

    public GlyphBounds Bounds;

    public ushort Width;

    public byte[] Data;

    public FileHeader4(short index)
    {
        Index = index;
    }
}
