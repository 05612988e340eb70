/// <summary>
/// Tree node that is also a page dictionary and rule list. It offers a leaf test, its parent, its
/// first child, and its children both as an array and as an IList.
/// </summary>
internal interface INodeTree2 : PageDictionary, IListNode, IPdfObject, INodeInfo, ICssRuleList2
{
    bool IsLeaf();
    INodeTree2 GetParent4();
    INodeTree2 GetFirstChild();
    INodeTree2[] GetChildren();
    System.Collections.Generic.IList<INodeTree2> GetChildList();
}
