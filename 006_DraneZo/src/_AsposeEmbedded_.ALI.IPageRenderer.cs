/// <summary>
/// Renders a DOM element using a given CSS style declaration.
/// </summary>
internal interface IPageRenderer
{
    void Render(DomElement element, CssStyleDeclaration style);
}
