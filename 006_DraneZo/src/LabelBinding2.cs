/*
 * Pairs an optional glyph table with a layout node built from the same label data; a label built
 * from bounds has no glyph table.
 */
using System.Drawing;

internal sealed class LabelBinding2
{
    private GlyphTable2 source;
    private LayoutNode9 layout;

    public LabelBinding2(GlyphTable2 glyphs, int index, string text, bool first, bool second)
    {
        source = glyphs;
        layout = new LayoutNode9(glyphs, index, text, first, second);
    }

    public LabelBinding2(RectangleF bounds, int index, string text, bool flag)
    {
        // GetSource returns null for labels built this way, and LayoutNode9 is given null in place
        // of a glyph table.
        source = null;
        layout = new LayoutNode9(bounds, index, text, null, flag);
    }

    public GlyphTable2 GetSource()
    {
        return source;
    }

    public LayoutNode9 GetLayout()
    {
        return layout;
    }
}
