/// <summary>
/// List-like property container with capacity, size and resizing, cloning and copying, slicing from
/// a start index, appending and inserting nested lists, item reads by index and writes by row and
/// column, and parent lookup.
/// </summary>
internal interface IPropertyList
{
	int Capacity();

	IPropertyList Clone();

	void CopyFrom(IPropertyList source);

	int Size();

	void SetSize(int size);

	void Clear();

	bool IsEmpty();

	int Version();

	string Name();

	int Offset();

	int Hash();

	IPropertyList Slice(int start);

	void Append(IPropertyList item);

	void Insert(int index, IPropertyList item);

	object GetItem(int index);

	void SetItem(int row, int column, object value);

	int IndexOf();

	void RemoveAt(int index);

	int Rank();

	void Resize(int size);

	IPropertyList Parent();

	string Label();

	string ToString();
}
