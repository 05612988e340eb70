/*
 * Draws single characters of a TextItem onto a Page and exposes the conversion context.
 */
using DraneZo;

internal interface IPageRenderer3
{
    void DrawChar(TextItem item, char character, int index, Page page, dcd options);
    IConversionContext GetContext();
}
