/// <summary>
/// Returns the tree from dgte(), first passing it through dgtb's Clone for ResolvePrimary or dgtb's
/// Normalize for Evaluate, but only when ShouldContinue holds; otherwise the tree from dgte() comes
/// back unchanged.
/// </summary>
internal sealed class DispatchResolver : mwv<INodeTree>
{
    public INodeTree ResolvePrimary()
    {
        INodeTree result = this.Resolve(this.CloneNode);
        return result;
    }
    private INodeTree Resolve(Continuation continuation)
    {
        if (this.ShouldContinue())
        {
            return continuation(this.dgte());
        }
        return this.dgte();
    }
    private bool ShouldContinue()
    {
        int count = this.dgtf();
        // && binds tighter than ||, so this reads dgsz || (dgsw >= count && count == 1); e.g. dgsz
        // false, count 1 and dgsw 0 give false, and any count other than 1 needs dgsz.
        return this.dgsz || this.dgsw >= count && count == 1;
    }
    public override INodeTree Evaluate()
    {
        INodeTree result = this.Resolve(this.NormalizeNode);
        return result;
    }
    private INodeTree Normalize(INodeTree node)
    {
        INodeOps operations = this.dgtb;
        INodeTree normalized = operations.Normalize(node);
        return normalized;
    }
    private INodeTree CloneNode(INodeTree node)
    {
        INodeOps operations = this.dgtb;
        INodeTree clone = operations.Clone(node);
        return clone;
    }
    private INodeTree NormalizeNode(INodeTree node)
    {
        INodeTree normalized = this.Normalize(node);
        return normalized;
    }
    private delegate INodeTree Continuation(INodeTree node);
}
