/// <summary>
/// Renders one page through the given content operator.
/// </summary>
internal interface IPageRenderer
{
    void RenderPage(DraneZo.Page page, IContentOperator bead);
}
