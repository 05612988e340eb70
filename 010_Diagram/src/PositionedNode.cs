/// <summary>
/// Holds a left and a top position, both starting at int.MinValue, and owns a NodeWrapper created
/// in the constructor that links a ParentContext named by GetDefaultName to the given parent.
/// IsUnset is true only while both coordinates still equal int.MinValue, so setting either one
/// makes the node count as set.
/// </summary>
internal sealed class PositionedNode

{
    private ParentContext inner;
    private int left = int.MinValue;
    private int top = int.MinValue;
    public PositionedNode(ParentContext parent)
    {
        inner = new PositionedNode.NodeWrapper(this, parent);
    }

    public int Left()
    {
        return left;
    }

    public void Left(int value)
    {
        left = value;
    }

    public int Top()
    {
        return top;
    }

    public void Top(int value)
    {
        top = value;
    }

    internal bool IsUnset()
    {
        return left == int.MinValue && top == int.MinValue;
    }

    internal ParentContext Inner()
    {
        return inner;
    }

    internal string GetDefaultName()
    {
        return StringTable.GetString2(-231446180);
    }

    internal sealed class NodeWrapper : ParentContext

    {
        private PositionedNode owner;
        internal NodeWrapper(PositionedNode owner, ParentContext parent)
            : base(owner.GetDefaultName(), parent)
        {
            this.owner = owner;
        }

        internal NodeWrapper(PositionedNode owner)
            : this(owner, (ParentContext)null)
        {
        }
    }
}
