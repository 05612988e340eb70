/// <summary>
/// CanSave pushes a Suppressed scope and CanRestore pops it. Both return false, so saves and
/// restores must be paired in order.
/// </summary>
internal sealed class SuppressedOperationHandler : RuleBase2
{
    public override bool CanSave(Element6 node, ScopeContext2 context)
    {
        context.PushScope(AccessLevel.Suppressed);
        return false;
    }

    public override bool CanRestore(Element6 node, ScopeContext2 context)
    {
        context.PopScope();
        return false;
    }
}
