/*
 * Abstract font source that returns a default and a fallback font as PdfElement values, and builds
 * named fonts from glyph and width data given as GlyphInfo arrays, uint arrays or dictionaries
 * keyed by uint.
 */
using System.Collections.Generic;

internal abstract class AFontCollection
{
    public abstract PdfElement GetDefaultFont();
    public abstract PdfElement GetFallbackFont();
    public abstract PdfElement CreateFont(GlyphInfo[] glyphs, GlyphInfo[] widths, string name);
    public abstract PdfElement CreateFont(uint[] glyphs, uint[] widths, string name);
    public abstract PdfElement CreateFont(IDictionary<uint, GlyphInfo> glyphs, IDictionary<uint, GlyphInfo> widths, string name);
    internal abstract FontFormat[] GetGlyphRuns();
    internal abstract FontFormat[] GetGlyphTables();
}
