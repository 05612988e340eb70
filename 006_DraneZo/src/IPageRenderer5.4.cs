/// <summary>
/// Renders one character at an index onto a page with glyph options, and exposes a document
/// converter.
/// </summary>
internal interface IPageRenderer5
{
    void RenderGlyph(GlyphContext context, char character, int index, DraneZo.Page page, GlyphOptions options);
    IDocumentConverter GetConverter();
}
