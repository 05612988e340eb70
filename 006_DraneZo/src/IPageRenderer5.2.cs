/// <summary>
/// Renders one page with a supplied IPageRenderer4.
/// </summary>
internal interface IPageRenderer5
{
    void RenderPage(DraneZo.Page page, IPageRenderer4 renderer);
}
