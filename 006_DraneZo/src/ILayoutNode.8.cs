/// <summary>
/// Tree node linked to a parent and a next node, which accepts child visitors.
/// </summary>
internal interface ILayoutNode
{
	ILayoutNode GetParent();
	void SetParent(ILayoutNode value);
	ILayoutNode GetNext();
	void SetNext(ILayoutNode value);
	void AddChild(INodeVisitor value);
}
