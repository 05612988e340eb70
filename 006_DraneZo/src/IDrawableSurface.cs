/*
 * Surface that has glyph metrics and a style, and draws an image through a ContentWriter7 at a
 * given location and size.
 */
using System.Drawing;

internal interface IDrawableSurface : IGlyphMetrics, IHasStyle
{
    void DrawImage(ContentWriter7 writer, PointF location, SizeF size);
}
