/// <summary>
/// Resolves a leaf node that emits spacing text. The odd-named opening method and CanRestore form a
/// pair: they increment and then decrement the scope's H count, push and then pop a nested scope,
/// and each writes one of two decoded strings chosen by the scope's J flag. ClassifyTarget and
/// ClassifyPair decide whether the rule applies, based on the neighbouring scopes' resolvers and on
/// the first or last character of already emitted text.
/// </summary>
internal sealed class SpacingRule : RuleBase2
{
    // Methods
    public override bool IsLeaf()
    {
        return true;
    }

    public override NodeFlags GetFlags()
    {
        // BlockBoundary is the only flag reported. ClassifyPair tests this flag on the scope's
        // resolver.
        return NodeFlags.BlockBoundary;
    }

    public override ValueKind5 Mode()
    {
        return ValueKind5.Text;
    }

    public override bool __n5e86a54b6ddd527ddee0fec7(Element6 element, ScopeContext2 scope)
    {
        // J is set only when the target is an element and the next scope's resolver carries
        // PreserveSpace. J is never cleared here, so a J already set on the scope still selects
        // the first string.
        if (
            scope.GetTarget().fudp() == NodeKind2.Element
            &&
            scope.GetNextScope() != null
            &&
            (scope.GetNextScope().GetResolver().GetFlags() & NodeFlags.PreserveSpace) == NodeFlags.PreserveSpace
        )
        {
            scope.SetFlagJ(true);
        }

        // H goes up here and down in CanRestore. Together with PushScope and PopScope, this
        // requires every opening call to be matched by one CanRestore call.
        scope.SetCountH(scope.GetCountH() + 1);

        scope.PushScope(AccessLevel.Nested);

        scope.GetEnvironment().WriteText(
            scope,
            scope.GetFlagJ() ? StringDecoder2.GetString(1580264459) : StringDecoder2.GetString(1580264560)
        );
        return false;
    }

    public override bool CanRestore(Element6 element, ScopeContext2 scope)
    {
        // A TrailingTrimmer built with 2 is pushed before the write and popped right after it, so
        // only this closing text passes through it. The scope and count opened earlier are then
        // undone.
        scope.GetEnvironment().PushFilter(new TrailingTrimmer(
                2
            )
        );

        scope.GetEnvironment().WriteText(
            scope,
            scope.GetFlagJ() ? StringDecoder2.GetString(1580264459) : StringDecoder2.GetString(1580264560)
        );

        scope.GetEnvironment().PopFilter();
        scope.PopScope();
        scope.SetCountH(scope.GetCountH() - 1);
        return false;
    }

    public override CheckResult ClassifyTarget(ScopeContext2 scope)
    {
        if (
            scope.GetPreviousScope() != null
            &&
            (scope.GetPreviousScope().GetResolver().GetFlags() & NodeFlags.InlineText) == NodeFlags.InlineText
            &&
            scope.GetTarget().fudp() == NodeKind2.Text
        )
        {
            string s = scope.GetEmitter().TextContent;

            // When the previous scope is inline text and the target is text, the check fails at
            // once if the text is empty or its first character is rejected by CharClass.hakn.
            // Otherwise success requires a previous scope whose resolver is a leaf.
            if (s.Length == 0 || !CharClass.hakn(s[0]))
            {
                return CheckResult.Failure;
            }
        }

        if (scope.GetPreviousScope() != null && scope.GetPreviousScope().GetResolver().IsLeaf())
        {
            return CheckResult.Success;
        }

        return CheckResult.Failure;
    }

    public override CheckResult ClassifyPair(ScopeContext2 scope, ScopeContext2 first)
    {
        if ((scope.GetResolver().GetFlags() & NodeFlags.InlineText) == NodeFlags.InlineText
            &&
            scope.GetTarget().fudp() == NodeKind2.Text
        )
        {
            string s = first.GetEmitter().TextContent;
            // Mirrors ClassifyTarget, but tests the last character of the text emitted by first.
            if (s.Length == 0 || !CharClass.hakn(s[s.Length - 1]))
            {
                return CheckResult.Failure;
            }
        }

        // Fails for a non-leaf resolver, or for a BlockBoundary resolver on an element target.
        // Every other case succeeds.
        if (
            !scope.GetResolver().IsLeaf()
            ||
            ((scope.GetResolver().GetFlags() & NodeFlags.BlockBoundary) == NodeFlags.BlockBoundary
              && scope.GetTarget().fudp() == NodeKind2.Element
            )
        )
        {
            return CheckResult.Failure;
        }

        return CheckResult.Success;
    }
}
