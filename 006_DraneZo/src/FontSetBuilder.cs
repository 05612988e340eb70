/*
 * Abstract producer of StreamHeader results from a primary and a fallback glyph set plus a name,
 * with empty and default variants.
 */
using System.Collections.Generic;

internal abstract class FontSetBuilder
{
    public abstract StreamHeader CreateEmpty();

    public abstract StreamHeader CreateDefault();

    /// <summary>
    /// The three Build overloads differ only in the form of the two sets: glyph arrays, code arrays
    /// or code-keyed dictionaries.
    /// </summary>
    public abstract StreamHeader Build(GlyphInfo2[] primary, GlyphInfo2[] fallback, string name);

    public abstract StreamHeader Build(uint[] primary, uint[] fallback, string name);

    public abstract StreamHeader Build(IDictionary<uint, GlyphInfo2> primary, IDictionary<uint, GlyphInfo2> fallback, string name);

    internal abstract FontFormat[] GetPrimaryFonts();

    internal abstract FontFormat[] GetFallbackFonts();
}
