/// <summary>
/// Bounded node that keeps a reference to its owner.
/// </summary>
internal sealed class ConnectorHolder : BoundedNode
{
    private ParentNode owner;

    /// <summary>
    /// Every holder passes the same fixed bounds, 5 and 24, to the base.
    /// </summary>
    public ConnectorHolder(ParentNode owner)
        : base(5, 24)
    {
        this.owner = owner;
    }

    public ParentNode GetOwner()
    {
        return owner;
    }
}
