/// <summary>
/// Layout rule for expression elements. Entering pushes an expression scope, writes a fixed text
/// and installs a suffix-trimming filter on the environment, and restoring undoes this. A target is
/// accepted only when the previous scope's resolver is a leaf. A pair is accepted only when the
/// first scope's resolver has the Block flag and its target is an element. A KeepTogether flag on
/// the second scope accepts on the left side and rejects on the right; otherwise both give Default.
/// </summary>
internal sealed class ExpressionRules : RuleBase2
{
    public override bool CanEnter(Element6 element, ScopeContext2 scope)
    {
        scope.PushScope(AccessLevel.Expression);
        scope.GetEnvironment().WriteText(scope, StringDecoder2.GetString(1580726710));
        scope.GetEnvironment().PushFilter(new SuffixTrimmer());
        return false;
    }

    public override bool CanRestore(Element6 element, ScopeContext2 scope)
    {
        // Pops in the reverse order of CanEnter, so the filter is removed while the expression
        // scope is still current.
        scope.GetEnvironment().PopFilter();
        scope.PopScope();
        return false;
    }

    public override CheckResult ClassifyTarget(ScopeContext2 scope)
    {
        if (scope.GetPreviousScope() != null && scope.GetPreviousScope().GetResolver().IsLeaf())
        {
            return CheckResult.Accept;
        }
        return CheckResult.Reject;
    }

    public override CheckResult ClassifyPair(ScopeContext2 first, ScopeContext2 second)
    {
        if ((first.GetResolver().GetFlags() & NodeFlags.Block) == NodeFlags.Block && first.GetTarget().GetKind() == NodeKind2.Element)
        {
            return CheckResult.Accept;
        }
        return CheckResult.Reject;
    }

    public override bool IsTraversable()
    {
        return false;
    }

    public override CheckResult ClassifyLeftFlag(ScopeContext2 first, ScopeContext2 second)
    {
        if ((second.GetResolver().GetFlags() & NodeFlags.KeepTogether) == NodeFlags.KeepTogether)
        {
            return CheckResult.Accept;
        }
        return CheckResult.Default;
    }

    public override CheckResult ClassifyRightFlag(ScopeContext2 first, ScopeContext2 second)
    {
        if ((second.GetResolver().GetFlags() & NodeFlags.KeepTogether) == NodeFlags.KeepTogether)
        {
            return CheckResult.Reject;
        }
        return CheckResult.Default;
    }
}
