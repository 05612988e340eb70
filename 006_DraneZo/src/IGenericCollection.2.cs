/// <summary>
/// Generic collection over ICounter3 with indexed and current-item access, range addressing, a node
/// list, a read-only switch, range formatting between two items and splicing of an item.
/// </summary>
internal interface IGenericCollection<T> : ICounter3
{
	T GetItem(int index);
	T GetCurrent();
	IRangeAddressing GetAddressing();
	INodeList2 GetNodes();
	void SetReadOnly(bool readOnly);
	T GetAt(int index);
	string FormatRange(T start, T end);
	void Splice(T target, int start, int count, T item);
}
