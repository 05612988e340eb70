/// <summary>
/// Resolves the glyph at an index of a GlyphSource into a filterable object.
/// </summary>
interface IGlyphSource {
  IFilterable ResolveGlyph(GlyphSource source, int index);
}
