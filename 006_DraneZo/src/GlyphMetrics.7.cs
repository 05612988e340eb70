/// <summary>
/// Mutable reference type holding signed integer glyph bounds, spacing and vertical font metrics.
/// </summary>
internal sealed class GlyphMetrics
{
    public int XMin;
    public int YMin;
    public int XMax;
    public int YMax;
    public int Advance;
    public int Lsb;
    public int Rsb;
    public int Ascender;
    public int Descender;
    public int LineGap;
}
