/// <summary>
/// Combines tree, document-node and child access with style, data and layout nodes.
/// </summary>
internal interface IMutableNode : ITreeNode2, IDocumentNode3, IChildCollection
{
    StyleNode GetStyleNode();
    INamedText GetDataNode();
    IItemList2 GetLayoutNode();
}
