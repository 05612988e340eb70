/// <summary>
/// Resolves a FontRecord for a page element and returns the font name through an out parameter.
/// </summary>
internal interface IFontResolver
{
    FontRecord Resolve(FontHost host, IPageElement2 element, bool firstOption, bool secondOption, out string fontName);
}
