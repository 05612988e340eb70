internal interface IPageRenderer4
{
    /// <summary>
    /// Renders one DraneZo.Page per call within the given element context.
    /// </summary>
    IRenderedPage RenderPage(IElementContext context, DraneZo.Page page);
}
