/// <summary>
/// Renders a DraneZo.Page, given an IPageRenderer alongside it.
/// </summary>
internal interface IPageRenderer3
{
    void RenderPage(DraneZo.Page page, IPageRenderer renderer);
}
