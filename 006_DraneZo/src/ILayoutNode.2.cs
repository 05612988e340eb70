/// <summary>
/// Parser-tree node that supports deep copy, a settable parent and a settable leaf flag.
/// </summary>
internal interface ILayoutNode : IParser
{
	ILayoutNode DeepCopy();
	ILayoutNode Parent();
	void SetParent(ILayoutNode parent);
	bool IsLeaf();
	void IsLeaf(bool leaf);
}
