/*
 * Draws one glyph from a source RenderContext to a target RenderContext at a given location and
 * size.
 */
using System.Drawing;

internal interface IGlyphSink
{
    void DrawGlyph(RenderContext source, RenderContext target, ahp glyph, PointF location, SizeF size);
}
