/// <summary>
/// Pushes a paragraph scope on apply and pops it on restore; both calls report false.
/// </summary>
internal sealed class ParagraphStyleHandler : RuleBase2
{
    public override bool CanApply(Element6 element, ScopeContext2 scope)
    {
        scope.PushScope(AccessLevel.Paragraph);
        return false;
    }

    public override bool CanRestore(Element6 element, ScopeContext2 scope)
    {
        scope.PopScope();
        return false;
    }
}
