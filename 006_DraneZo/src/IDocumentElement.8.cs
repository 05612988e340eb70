/// <summary>
/// Document element that is also an element container and page context. It exposes its tag, id,
/// class and naming parts, its parent style map, its style, its bounds, its value and an optional
/// index.
/// </summary>
internal interface IDocumentElement : IElementContainer, IPageContext2
{
    ElementScope GetContainer();
    string GetTagName();
    IStyleMap GetParent();
    INamedItem GetStyle();
    int? GetIndex();
    string GetId();
    string GetClassName();
    string GetLocalName();
    string GetPrefix();
    ElementBounds GetBounds();
    string GetValue();
}
