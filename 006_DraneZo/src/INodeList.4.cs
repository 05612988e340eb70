/// <summary>
/// A PDF list node that exposes its first and last IBookmarkItem and an INumericValue count.
/// </summary>
internal interface INodeList : IListNode, IPdfObject, INodeInfo {
    IBookmarkItem GetFirstNode();
    IBookmarkItem GetLastNode();
    INumericValue GetCount();
}
