/*
 * Internal glyph services that measure a glyph's rectangle, resolve a DOM element and build a
 * glyph result. The ResolvedElement returned by ResolveElement is the type that BuildResult takes,
 * together with a font context and text.
 */
using System.Drawing;

internal interface IGlyphMeasurer {
  RectangleF MeasureGlyph(GlyphInfo glyph);
  ResolvedElement ResolveElement(DomElement element);
  GlyphResult BuildResult(FontContext context, ResolvedElement element, string text);
}
