/// <summary>
/// Renders a page with text options and returns the resulting font object.
/// </summary>
internal interface IPageRenderer3
{
    FontObject RenderPage(IFontDescriptor textOptions, DraneZo.Page page);
}
