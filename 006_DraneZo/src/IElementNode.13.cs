/// <summary>
/// Element view over a map pair that exposes tree navigation (parent, siblings, first and last
/// child, container, root and document) and accessors for children, attributes, text, bounds,
/// schema and node type.
/// </summary>
internal interface IElementNode : IMapPair, IDomElement
{
    IDocumentRef GetChildren2();

    IRangeValues GetSchema();

    IItemList3 GetAttributes3();

    IPropertySet GetText();

    IStyleMap GetParent();

    IStyleMap GetNextSibling();

    INamedItemCollection GetNodeType();

    IStyleMap GetPreviousSibling();

    ITimestampedResource GetBounds();

    IDocumentRef GetFirstChild();

    IDocumentRef GetLastChild();

    IStyleMap GetContainer();

    IStyleMap GetRoot();

    INamedItem GetDocument3();
}
