/// <summary>
/// Creates, places and edits ITreeNode2 nodes in a tree, with node kinds given as aacp values.
/// Nodes can be created free-standing or at an int position, either named or as text. They can then
/// be appended, inserted before a reference, moved, wrapped, cloned, replaced, spliced or removed.
/// For each node it reads and writes the index, position, text and an aacp start and end range, and
/// it reads depth, parent, child count and children by index.
/// </summary>
internal interface INodeTree
{
	ITreeNode2 CreateNode(aacp kind);

	ITreeNode2 AppendChild(ITreeNode2 node);

	ITreeNode2 WrapNode(ITreeNode2 node);

	ITreeNode2 GetRoot();

	ITreeNode2 CreateRange(ISegmentCollection segments, aacp start, aacp end, ly options);

	bool HasChildren(ITreeNode2 node);

	void ReplaceNode(ITreeNode2 oldNode, ITreeNode2 newNode);

	ITreeNode2 InsertBefore(ITreeNode2 node, ITreeNode2 reference);

	ITreeNode2 RemoveNode(ITreeNode2 node);

	int GetDepthOf(ITreeNode2 node);

	ITreeNode2 CloneWith(aacp kind, ITreeNode2 node);

	ITreeNode2 CreateNodeAt(int position, aacp kind);

	ITreeNode2 CreateNodeAtNamed(int position, aacp kind, string name);

	ITreeNode2 CreateTextNode(int position, string text);

	int GetIndexOf(ITreeNode2 node);

	void SetIndex(ITreeNode2 node, int index);

	string GetText(ITreeNode2 node);

	void SetText(ITreeNode2 node, string text);

	aacp GetRange(ITreeNode2 node);

	void SetRange(ITreeNode2 node, aacp start, aacp end);

	int GetStart(ITreeNode2 node);

	int GetEnd(ITreeNode2 node);

	ITreeNode2 GetChildAt(ITreeNode2 node, int index);

	void ReplaceChildAt(ITreeNode2 node, int index, ITreeNode2 child);

	ITreeNode2 RemoveChildAt(ITreeNode2 node, int index);

	int GetChildCount(ITreeNode2 node);

	ITreeNode2 GetParent(ITreeNode2 node);

	void MoveNode(ITreeNode2 node, ITreeNode2 target);

	int GetPosition(ITreeNode2 node);

	void SetPosition(ITreeNode2 node, int position);

	void SpliceNode(ITreeNode2 node, int start, int count, ITreeNode2 replacement);
}
