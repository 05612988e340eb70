/// <summary>
/// Chained node list in which each list points to a next one through GetNext and SetNext, and also
/// carries a count, start, end, size, copy and splice operations.
/// </summary>
internal interface INodeList2
{
	int GetDepth();

	INodeList2 GetNext();

	void SetNext(INodeList2 next);

	int GetCount();

	void SetCount(int count);

	void Clear();

	bool IsEmpty();

	int GetStart();

	string GetLabel();

	int GetEnd();

	int GetLength();

	/// <summary>
	/// GetAt returns another INodeList2, while GetValue returns an untyped object for an index.
	/// </summary>
	INodeList2 GetAt(int index);

	void Append(INodeList2 list);

	void Insert(int index, INodeList2 list);

	object GetValue(int index);

	void Splice(int start, int count, object items);

	int GetWidth();

	void SetWidth(int width);

	int GetHeight();

	void SetHeight(int height);

	INodeList2 Copy();

	string GetTypeName();

	string ToString();
}
