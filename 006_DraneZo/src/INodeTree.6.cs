/// <summary>
/// Tree node with attach and detach operations, a parent, indexed children, depth, level, size and
/// offset and span values. Children can be added, inserted at an index or removed by index, and
/// removal returns an INodeTree.
/// </summary>
internal interface INodeTree
{
	int GetDepth();

	INodeTree Clone();

	void Attach(INodeTree parent);

	int GetIndex();

	void SetIndex(int index);

	void Detach();

	bool IsLeaf();

	int GetLevel();

	string GetName();

	int GetWidth();

	int GetHeight();

	INodeTree GetChild(int index);

	void AddChild(INodeTree child);

	void InsertChild(int index, INodeTree child);

	INodeTree RemoveChild(int index);

	/// <summary>
	/// SetValue addresses a cell by row and column and stores an object.
	/// </summary>
	void SetValue(int row, int column, object value);

	int GetOffset();

	void SetOffset(int offset);

	int GetSpan();

	void SetSpan(int span);

	INodeTree GetParent();

	string GetPath();

	string ToString();
}
