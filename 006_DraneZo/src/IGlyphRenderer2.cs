/// <summary>
/// Renders the glyph at an index from a cww glyph, a cxy style and resources, and returns a cww.
/// </summary>
internal interface IGlyphRenderer2
{
  cww RenderGlyph(int index, cww glyph, cxy style, Resources2 resources);
}
