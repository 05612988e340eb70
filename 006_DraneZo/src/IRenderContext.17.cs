/// <summary>
/// Exposes the style, layout, font and pen used for rendering.
/// </summary>
internal interface IRenderContext
{
    bvo GetStyle();
    qtq GetLayout();
    gui GetFont();
    khk GetPen();
}
