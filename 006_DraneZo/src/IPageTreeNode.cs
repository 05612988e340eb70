/// <summary>
/// Page tree node that reports root, leaf and empty status, walks up to its parent and root, and
/// inserts, finds or removes objects.
/// </summary>
internal interface IPageTreeNode : IListNode, IPdfObject, INodeInfo
{
	IPageTreeNode[] GetKids();

	IObjectList GetChildList();

	qqt[] GetValues();

	bool IsRoot();

	bool IsLeaf();

	bool IsEmpty();

	IPageTreeNode GetParentNode();

	IPageTreeNode GetRootNode();

	void InsertAfter(IPdfObject item, IPdfObject after);

	System.Collections.Generic.List<qqt> FindAll(IPdfObject item);

	void Remove(IPdfObject item);
}
