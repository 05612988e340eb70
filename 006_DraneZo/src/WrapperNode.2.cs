/// <summary>
/// A layout action node that carries position, size, index range and label fields, and reports its
/// child count from an optional inner layout context. The child count is 0 when there is no inner
/// context. Refresh passes the node itself to cqmx, and SetOwner stores the owner in cqmt.
/// </summary>
internal sealed class WrapperNode : ActionBase3
{
    public TextLayoutContext Inner;

    public int StartIndex;

    public int EndIndex;

    public int Depth;

    public int Width;

    public int Height;

    public int Left;

    public int Top;

    public string label = string.Empty;

    public int Flags;

    public int Mode;

    public WrapperNode(ActionBase3 parent, AttributeMap attributes, string name)
        : base(parent, attributes, name)
    {
    }

    public override string Kind()
    {
        return StringTable5.Lookup(-844724991);
    }

    public override int ChildCount()
    {
        return Inner?.ChildCount() ?? 0;
    }

    public override void Refresh()
    {
        cqmx(this);
    }

    public override void SetOwner(ChangeArgs owner)
    {
        cqmt = owner;
    }
}
