/// <summary>
/// Plain holder of an order, a scale, a glyph and a depth, all public and writable.
/// </summary>
internal sealed class SegmentInfo2
{
    public int order;
    public double scale;
    public GlyphInfo glyph;
    public int depth;

    public SegmentInfo2(int distance, double weight, GlyphInfo lineColor, int lineWidth)
        => (order, scale, glyph, depth) = (distance, weight, lineColor, lineWidth);
}
