/// <summary>
/// Outline entry that exposes a title, child items, a destination, a replaceable action, a count
/// and flags.
/// </summary>
internal interface IOutlineItem : IFontProgram, IListNode, IPdfObject, INodeInfo
{
	string GetTitle();

	System.Collections.Generic.List<IPdfObject> GetItems();

	IPdfObject GetDestination();

	qvk GetAction();

	void SetAction(qvk action);

	int GetCount();

	int GetFlags();
}
