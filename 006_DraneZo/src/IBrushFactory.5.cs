/*
 * Creates a color object from a color, a page context and an opacity, and reports through
 * TryGetSize whether a size can be given.
 */
using System.Drawing;

internal interface IBrushFactory
{
    IColorBase CreateBrush(Color color, IPageContext context, float opacity);
    bool TryGetSize(out SizeF size);
}
