/// <summary>
/// Registers geometry queries and finds first or last matches for an element, plus root and
/// per-element nodes.
/// </summary>
interface INodeFinder {
    void Register(IGeometryQuery query);

    NodeMatch FindFirst(Element2 element);

    NodeMatch FindLast(Element2 element);

    DocumentNode.SelectorKind GetSelectorKind();

    IHolder2 GetRootNode();

    IHolder2 GetNode(Element2 element);
}
