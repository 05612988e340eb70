/// <summary>
/// A tree node that knows its parent and root. It can add, insert and remove children by reference
/// or by index, and it can detach itself. It carries a depth, level, order, index, key, flags, name
/// and path. SetValue writes a value at a row and column.
/// </summary>
internal interface ITreeNode
{
	int GetDepth();

	ITreeNode GetParent();

	void AddChild(ITreeNode child);

	int GetIndex();

	void SetIndex(int index);

	void Detach();

	bool IsLeaf();

	int GetChildCount();

	string GetName();

	int GetLevel();

	int GetOrder();

	ITreeNode GetChild(int index);

	void RemoveChild(ITreeNode child);

	void InsertChild(int index, ITreeNode child);

	ITreeNode RemoveChildAt(int index);

	void SetValue(int row, int column, object value);

	int GetKey();

	void SetKey(int key);

	int GetFlags();

	void SetFlags(int flags);

	ITreeNode GetRoot();

	string GetPath();

	string ToString();
}
