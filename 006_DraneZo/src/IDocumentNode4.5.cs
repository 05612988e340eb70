/// <summary>
/// Node interface combining readable graphics with IDocumentNode3, with accessors for parent,
/// sibling, owner, first and last children, next and previous nodes, resources, node info, node
/// type and range.
/// </summary>
internal interface IDocumentNode4 : IReadableGraphics, IDocumentNode3
{
    INumericValue GetNodeA();

    IRectangleMetrics GetNodeB();

    IItemList2 GetNodeList();

    INodeCollection GetResources();

    IPdfDictionary GetParent();
    IPdfDictionary GetSibling();
    IAttributeMap GetNodeInfo();
    IPdfDictionary GetOwner();
    ITimestampHolder GetNodeType();
    INumericValue GetFirstChild();
    INumericValue GetLastChild();
    IPdfDictionary GetNextNode();
    IPdfDictionary GetPreviousNode();

    INamedText GetRange();
}
