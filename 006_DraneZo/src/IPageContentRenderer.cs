/// <summary>
/// Renders a page from its operator collection and resources.
/// </summary>
internal interface IPageContentRenderer
{
    void RenderPage(DraneZo.Page page, DraneZo.OperatorCollection operators, DraneZo.Resources resources);
}
