/*
 * Pairs an optional text style with a GlyphLayout built from the constructor arguments. The
 * rectangle constructor leaves the style null, so callers of GetStyle must handle null.
 */
using System.Drawing;
using DraneZo.Text;
using DraneZo.Operators;

internal sealed class TextRun
{
    private TextStyle style;
    private GlyphLayout layout;

    public TextRun(TextStyle a, int b, string c, bool d, bool e)
    {
        style = a;
        layout = new GlyphLayout(a, b, c, d, e);
    }

    public TextRun(RectangleF a, int b, string c, bool d)
    {
        style = null;
        // The fourth GlyphLayout argument is null here, where the style-based constructor passes a
        // string.
        layout = new GlyphLayout(a, b, c, null, d);
    }

    public TextStyle GetStyle()
    {
        return style;
    }

    public GlyphLayout GetLayout()
    {
        return layout;
    }
}
