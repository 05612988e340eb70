/// <summary>
/// Never applies or restores anything itself: CanApply pushes a false flag and raises the context's
/// F count, and CanRestore lowers the count and pops the flag, so calls must come in pairs.
/// </summary>
internal sealed class DepthGuard : RuleBase2
{
    public override bool CanApply(Element6 element, ScopeContext2 context)
    {
        context.PushFlag(false);
        context.SetCountF(context.GetCountF() + 1);
        return false;
    }

    public override bool CanRestore(Element6 element, ScopeContext2 context)
    {
        context.SetCountF(context.GetCountF() - 1);
        context.PopFlag();
        return false;
    }

    public sealed override bool IsEmpty()
    {
        return true;
    }
}
