/// <summary>
/// Selector-based lookup of entries and single elements, with match info per element and style
/// sheet attachment by name.
/// </summary>
internal interface IElementLocator
{
    INodeList3 FindEntry(string selector, INodeOptions options);
    ElementNode FindElement(string selector, INodeOptions options);
    IReadyState GetMatchInfo(ElementNode element);
    void Attach(ICssStyleSheet styleSheet, string name);
}
