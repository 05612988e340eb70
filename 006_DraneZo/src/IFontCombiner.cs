/*
 * Declares three Combine overloads that build an OpenTypeFont named fontName from glyph arrays,
 * uint code arrays, or uint-keyed glyph maps.
 */
using System.Collections.Generic;
internal interface IFontCombiner {
    OpenTypeFont Combine(GlyphInfo[] glyphs, GlyphInfo[] charGlyphs, string fontName);
    OpenTypeFont Combine(uint[] unicodes, uint[] charCodes, string fontName);
    OpenTypeFont Combine(System.Collections.Generic.IDictionary<uint, GlyphInfo> unicodesMap, System.Collections.Generic.IDictionary<uint, GlyphInfo> charcodesMap, string fontName);
}
