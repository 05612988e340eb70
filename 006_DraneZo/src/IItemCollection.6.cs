/// <summary>
/// An editable collection of list nodes. Its indexer takes a long, while RemoveAt takes an int.
/// </summary>
internal interface IItemCollection
{
	int GetCount();

	IListNode this[long index] { get; }

	int[] GetIndexes();

	IListNode GetFirstItem();

	void AddItem(IListNode item);

	void RemoveAt(int index);

	void Clear();
}
