/// <summary>
/// One processing step over glyphs using a cursor, renderer and encoder, returning a bool.
/// </summary>
internal interface IPipelineStep
{
  bool Process(ITextCursor cursor, GlyphInfo[] glyphs, PageRenderer2 renderer, GlyphEncoder encoder);
}
