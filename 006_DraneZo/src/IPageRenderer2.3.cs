/// <summary>
/// Renders a page element onto a page and returns a FontRecord.
/// </summary>
internal interface IPageRenderer2
{
    FontRecord RenderPage(IPageElement2 element, DraneZo.Page page);
}
