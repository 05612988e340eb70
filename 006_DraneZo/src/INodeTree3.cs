/*
 * Tree node contract with a key, next link, parent and indexed children, height and rebalancing,
 * size, depth and weight queries, capacity and offset, and values read by one index but written by
 * row and column.
 */
#pragma warning disable 1591
internal interface INodeTree3
{
	int GetKey();
	INodeTree3 GetNext();
	void SetNext(INodeTree3 next);
	int GetHeight();
	void SetHeight(int height);
	void Rebalance();
	bool IsLeaf();
	int GetSize();
	string GetLabel();
	int GetDepth();
	int GetWeight();
	INodeTree3 GetChild(int index);
	void SetParent(INodeTree3 parent);
	void SetChild(int index, INodeTree3 child);
	object GetValueAt(int index);
	void SetValueAt(int row, int column, object value);
	int GetCapacity();
	void SetCapacity(int capacity);
	int GetOffset();
	void SetOffset(int offset);
	INodeTree3 GetParent();
	string GetText();
	string ToString();
}
