/// <summary>
/// Mutable holder of eight integer glyph measurements, exposed as public fields.
/// </summary>
internal sealed class GlyphMetrics
{
    public int Ascent;
    public int Descent;
    public int LineGap;
    public int Width;
    public int Height;
    public int XMin;
    public int YMin;
    public int Advance;
}
