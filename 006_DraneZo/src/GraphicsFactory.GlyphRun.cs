internal sealed partial class GraphicsFactory {
    /// <summary>
    /// Nothing is validated here, and every run gets the same trailing -1.
    /// </summary>
    public Glyph CreateGlyphRun(Font2 a, Color2 b, Color2 c, System.Drawing.PointF d, string e, System.Drawing.SizeF f) {
        Font2 g = a;
        Color2 h = b;
        Color2 i = c;
        return new GlyphRun(g, h, i, d, e, f, -1f);
    }
}
