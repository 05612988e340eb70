/// <summary>
/// Pairs two layer grids through ReferencePair and adds an anchor. An empty anchor throws
/// ArgumentNullException, but only after the base constructor has run.
/// </summary>
internal sealed class ValidatedContextNode : ReferencePair
{
    public ValidatedContextNode(AnchorValue anchor, LayerGrid first, LayerGrid second) : base(first, second)
    {
        if (anchor.IsEmpty())
        {
            throw new System.ArgumentNullException("source");
        }

        SetContext(anchor);
    }

    internal AnchorValue Context()
    {
        return context;
    }

    private AnchorValue context;

    private void SetContext(AnchorValue anchor)
    {
        context = anchor;
    }
}
