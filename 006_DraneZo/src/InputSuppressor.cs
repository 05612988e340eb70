/// <summary>
/// Pushes a Suppressed scope when asked to apply and pops it when asked to restore, returning false
/// from both calls.
/// </summary>
internal sealed class InputSuppressor : RuleBase2
{
    public override bool CanApply(Element6 element, ScopeContext2 scope)
    {
        scope.PushScope(AccessLevel.Suppressed);
        return false;
    }

    public override bool CanRestore(Element6 element, ScopeContext2 scope)
    {
        scope.PopScope();
        return false;
    }
}
