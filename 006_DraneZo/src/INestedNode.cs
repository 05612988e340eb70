/// <summary>
/// Content element arranged as a tree, exposing children, owner, name-tree items, previous and next
/// nodes, and expanded, leaf and locked flags. It also declares replacing one IPdfObject with
/// another, a child search that returns NameTreeItem lists, and insertion.
/// </summary>
internal interface INestedNode : IContentElement, IPdfObject, INodeInfo
{INestedNode[] GetChildren();
	ArrayOperand GetOwner2();
	NameTreeItem[] GetItems();
	bool IsExpanded();
	bool IsLeaf();
	bool IsLocked();
	INestedNode GetPrevious();
	INestedNode GetNext2();
	void Replace(IPdfObject p0, IPdfObject p1);
	System.Collections.Generic.List<NameTreeItem> FindChildren(IPdfObject p0);
	void Insert(IPdfObject p0);
}
