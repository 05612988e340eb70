/// <summary>
/// Indexed collection contract in which set, insert and remove report success as booleans.
/// </summary>
internal interface IIndexedCollection4
{
	int GetCount();

	int GetCapacity();

	CollectionItem GetAt(int index);

	bool SetAt(int index, CollectionItem item);

	bool InsertAt(int index, CollectionItem item);

	bool RemoveAt(int index);

	INode2[] ToArray();
}
