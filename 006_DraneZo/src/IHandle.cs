/// <summary>
/// Tests a text node against glyphs, a rendering mode and a filter.
/// </summary>
internal interface IHandle
{
	bool Match(IDocumentNode text, Glyph2[] actions, PageRenderInfo renderingMode, snj ocFilter);
}
