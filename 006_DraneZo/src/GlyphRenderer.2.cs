/*
 * Abstract drawer whose subclasses draw a point path in a style and report a font name.
 */
using System.Drawing;
internal abstract class GlyphRenderer
{
    protected abstract void Draw(PointF[] points, PathStyle style, float x, float y, int mode, float? width);
    protected abstract string GetFontName();
}
