/// <summary>
/// Renders a DraneZo Page with the help of a supplied IPageProcessor.
/// </summary>
internal interface IPageRenderer
{
    void RenderPage(DraneZo.Page page, IPageProcessor processor);
}
