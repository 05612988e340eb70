/// <summary>
/// Marks a DOM element, given its CSS style declaration.
/// </summary>
internal interface IPageMarker
{
    void Mark(DomElement element, CssStyleDeclaration style);
}
