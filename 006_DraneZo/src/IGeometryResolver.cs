/*
 * Declares bounds measurement, font lookup per element and glyph run creation for text.
 */
using System.Drawing;

internal interface IGeometryResolver
{
    RectangleF GetBounds(BoundsRequest request);
    FontResource GetFontFor(ElementRef element);
    GlyphRun2 CreateGlyphRun(GlyphStyle style, FontResource font, string text);
}
