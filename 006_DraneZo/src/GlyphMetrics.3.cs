/// <summary>
/// Holds eight mutable integer glyph measurements, such as advance, ascent, descent and the two
/// bearings.
/// </summary>
internal sealed class GlyphMetrics
{
    public int Advance;
    public int Ascent;
    public int Descent;
    public int LeftBearing;
    public int RightBearing;
    public int Top;
    public int Bottom;
    public int Width;
}
