/// <summary>
/// Index-based access to document nodes, with a test for an index, the first item and the item
/// list.
/// </summary>
internal interface INodeCollection2
{
	IDocumentNode3 GetItemAt(int index);
	IDocumentNode3 GetItemByIndex(int index);
	bool HasItem(int index);
	IDocumentNode3 GetFirstItem();
	IDocumentRef GetItemList();
}
