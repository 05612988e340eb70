/// <summary>
/// Entering pushes a Hidden scope and then calls ehvo(true) on the buffer. CanRestore calls
/// ehvo(false) and then pops, undoing those steps in reverse. Both return false.
/// </summary>
internal sealed class VisibilityRule : RuleBase2
{
    public override bool __n5e86a54b6ddd527ddee0fec7(Element6 element, ScopeContext2 scope)
    {
        scope.PushScope(AccessLevel.Hidden);
        scope.GetBuffer().ehvo(true);
        return false;
    }

    public override bool CanRestore(Element6 element, ScopeContext2 scope)
    {
        scope.GetBuffer().ehvo(false);
        scope.PopScope();
        return false;
    }
}
