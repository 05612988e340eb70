/// <summary>
/// Tree node with children, first and last links, an INodeList layout and IdEntry items. Insert
/// places a node relative to a reference node, and Find returns a list of IdEntry for a node. Flags
/// report empty, open and linked states.
/// </summary>
internal interface ILinkedNode : IMutableNode, IPdfNode, IDocumentNode
{
    ILinkedNode[] GetChildren();
    INodeList GetLayout2();
    IdEntry[] GetItems();
    bool IsEmpty5();
    bool IsOpen();
    bool IsLinked();
    ILinkedNode GetFirst();
    ILinkedNode GetLast();
    void Insert(IPdfNode node, IPdfNode reference);
    System.Collections.Generic.List<IdEntry> Find(IPdfNode node);
    void Remove(IPdfNode node);
}
