/*
 * Declares rendering of text to strings; RenderFormatted is a shortcut that calls the abstract
 * RenderStyled with its bool argument fixed to false.
 */
using System.Drawing;

internal abstract class AbstractTextRenderer
{
    public abstract string Render(string text);

    [BoolFlag(true)]
    public abstract string RenderStyled(string text, FontStyle style, bool flag, string fontName);

    protected AbstractTextRenderer()
    {
    }

    [BoolFlag(true)]
    public string RenderFormatted(string text, FontStyle style, string fontName)
    {
        return RenderStyled(text, style, false, fontName);
    }
}
