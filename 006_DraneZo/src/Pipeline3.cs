/// <summary>
/// Returns items from the inherited sequence. Next clones the item through Owner and Resolve
/// creates one through Owner, but only when ShouldTransform holds; otherwise the item comes back as
/// it is.
/// </summary>
internal sealed class Pipeline3 : ItemSequence3<INode>
{
    public INode Resolve()
    {
        return Apply(Create);
    }

    private INode Apply(Transform transform)
    {
        if (ShouldTransform())
        {
            return transform(NextItem());
        }
        return NextItem();
    }

    private bool ShouldTransform()
    {
        int count = Count();
        // With Count 1 and Position 1 the item is transformed; with Count 2, only Exhausted
        // triggers a transform.
        return Exhausted || (Position >= count && count == 1);
    }

    public override INode Next()
    {
        return Apply(CloneItem);
    }

    private INode Clone(INode node)
    {
        return Owner.CloneNode(node);
    }

    private INode Create(INode node)
    {
        return Owner.CreateNode(node);
    }

    private INode CloneItem(INode node)
    {
        return Clone(node);
    }

    private delegate INode Transform(INode node);
}
