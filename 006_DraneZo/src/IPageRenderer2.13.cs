/// <summary>
/// Renders one character at an index on a page with glyph options, and exposes a converter.
/// </summary>
internal interface IPageRenderer2
{
	void RenderChar(CharRenderContext context, char character, int index, DraneZo.Page page, GlyphOptions options);

	IPdfConverter GetConverter();
}
