/// <summary>
/// Tree node that is also a serial node, content stream and object table. It offers a leaf check,
/// its parent and sibling, and its children both as an array and as a list.
/// </summary>
internal interface INodeTree : ISerialNode, IContentStream2, IDocumentObject, INodeBase, IObjectTable {
    bool IsLeaf();
    INodeTree GetParent();
    INodeTree GetSibling();
    INodeTree[] GetChildArray();
    System.Collections.Generic.IList<INodeTree> GetChildList();
}
