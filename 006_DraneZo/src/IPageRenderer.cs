/// <summary>
/// Renders one Page through a page processor.
/// </summary>
internal interface IPageRenderer
{
    void RenderPage(DraneZo.Page page, IPageProcessor processor);
}
