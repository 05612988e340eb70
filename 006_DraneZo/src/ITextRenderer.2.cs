/// <summary>
/// Renders one character of a run onto a page with a glyph context, and exposes the font state.
/// </summary>
interface ITextRenderer
{

    void RenderChar(TextLayoutRun run, char character, int index, DraneZo.Page page, GlyphContext context);

    IConversionContext GetFontState();
}
