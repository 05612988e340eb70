/*
 * Renders one glyph for an operator, character, code, page and position, and exposes its
 * conversion context.
 */
using DraneZo;

internal interface IPdfRenderer
{
    void RenderGlyph(GraphicsOperator graphicsOperator, char character, int code, Page page, GlyphPosition position);
    IConversionContext GetContext();
}
