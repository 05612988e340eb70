/// <summary>
/// Mutable record of one glyph's box edges, ascent, descent, advance and spacing as integers.
/// </summary>
sealed class GlyphMetrics
{
    public int Left;

    public int Top;

    public int Right;

    public int Bottom;

    public int Ascent;

    public int Descent;

    public int Advance;

    public int Spacing;
}
