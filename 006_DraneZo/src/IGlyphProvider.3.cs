/*
 * Turns a glyph run into an array of drawables, optionally for a given SizeF.
 */
using System.Drawing;

internal interface IGlyphProvider
{
    Drawable[] GetGlyphs(GlyphRun run);
    Drawable[] GetGlyphs(GlyphRun run, SizeF size);
}
