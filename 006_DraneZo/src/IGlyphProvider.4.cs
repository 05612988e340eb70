/*
 * Returns an IFilter for the glyph at an index within a GlyphSource.
 */
#nullable disable
#pragma warning disable CS1591
internal interface IGlyphProvider
{
  IFilter GetGlyph(GlyphSource source, int index);
}
