/*
 * Operations on INodeTree nodes in which creation, cloning, merging, structural edits and field
 * access all take the node as an argument. Four CreateNode overloads combine a kind, a range and a
 * name. Nodes carry depth, a name, a value set from a start and an end range but read back as one
 * range, size, capacity and parent links.
 */
using DraneZo;
using System.Numerics;

internal interface INodeOps
{
	INodeTree CreateNode(IOffsetRange range);
	INodeTree Clone(INodeTree node);
	INodeTree Normalize(INodeTree node);
	INodeTree CreateEmpty();
	INodeTree Build(ITextLayout layout, IOffsetRange start, IOffsetRange end, BuildOptions options);
	bool IsEmpty(INodeTree node);
	void Swap(INodeTree first, INodeTree second);
	INodeTree Merge(INodeTree first, INodeTree second);
	INodeTree Detach(INodeTree node);
	int IndexOf(INodeTree node);
	INodeTree Insert(IOffsetRange range, INodeTree node);
	INodeTree CreateNode(int kind, IOffsetRange range);
	INodeTree CreateNode(int kind, IOffsetRange range, string name);
	INodeTree CreateNode(int kind, string name);
	int GetDepth(INodeTree node);
	void SetDepth(INodeTree node, int depth);
	string GetNodeName(INodeTree node);
	void SetNodeName(INodeTree node, string name);
	IOffsetRange GetNodeValue(INodeTree node);
	void SetNodeValue(INodeTree node, IOffsetRange start, IOffsetRange end);
	int GetSize(INodeTree node);
	int GetCapacity(INodeTree node);
	/// <summary>
	/// Indexed get and set pair, separate from GetChildAt and GetChildCount below.
	/// </summary>
	INodeTree GetAt(INodeTree node, int index);
	void SetAt(INodeTree node, int index, INodeTree child);
	INodeTree GetChildAt(INodeTree node, int index);
	int GetChildCount(INodeTree node);
	INodeTree GetParent(INodeTree node);
	void Attach(INodeTree parent, INodeTree child);
	int GetLevel(INodeTree node);
	void RemoveAt(INodeTree node, int index);
	void ReplaceRange(INodeTree node, int start, int count, INodeTree replacement);
}
