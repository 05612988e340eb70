/*
 * Holds the total width of a run together with its list of glyph entries.
 */
using System.Collections.Generic;

internal sealed class GlyphRun
{
    private float width;
    private List<GlyphEntry> glyphs;
}
