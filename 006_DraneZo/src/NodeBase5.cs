/// <summary>
/// Abstract node whose FindRoot follows GetNext from its parent while that node is a NestedNode
/// with a successor, then returns the parent of the node where the walk stops.
/// </summary>
internal abstract class NodeBase5 : WxyHolderBase
{
    public abstract bool IsEmpty();
    protected ILayoutNode2 FindRoot()
    {
        NodeBase6 parent = this.GetParentNode();
        while (parent is NestedNode && parent.GetNext() != null)
            parent = parent.GetNext();
        return parent.GetParent();
    }
}
