/// <summary>
/// COM-visible tree of bmm nodes with a settable root and selected item. It also exposes a list of
/// OperationBase children, a linked-list path, and a lookup by name through Contains.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[PriorityAttribute((PriorityLevel)1)]
internal interface IOutlineTree : IResourceProvider2
{
	bmm GetRoot();

	void SetRoot(bmm root);

	bmm GetSelected();

	void SetSelected(bmm item);

	System.Collections.Generic.List<OperationBase> GetChildren();

	System.Collections.Generic.LinkedList<bmm> GetPath();

	bool Contains(string name);
}
