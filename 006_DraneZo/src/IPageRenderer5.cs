/// <summary>
/// Renders one page from an ElementStore with a CssStyleDeclaration.
/// </summary>
internal interface IPageRenderer5
{
    void RenderPage(ElementStore p0, CssStyleDeclaration p1);
}
