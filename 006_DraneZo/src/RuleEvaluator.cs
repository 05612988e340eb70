/// <summary>
/// Wraps RuleMatcher as a parse rule: it accepts a context when the matcher can, finds the matching
/// rule and runs it. A rule of kind 7 is refused when the first scope's owner is a ResultFactory2.
/// </summary>
internal sealed class RuleEvaluator : ParseRuleBase {
    public override bool IsHandled(IDocumentContext2 context) {
        return RuleMatcher.CanMatch(context);
    }
    public override ParseResult Evaluate(IDocumentContext2 context) {
        RuleMatcher.Rule rule = RuleMatcher.FindRule(context);
        if (rule == null) {
            return ParseResult.NoMatch;
        }
        if (rule.GetKind() == 7) {
            ParseScope firstScope = context.GetFirstNode();
            if (firstScope != null) {
                if (firstScope.GetOwner() is ResultFactory2) {
                    return ParseResult.NoMatch;
                }
            }
        }
        // The stylesheet position is saved first, so a failed rule puts the position back where
        // evaluation began.
        int position = context.GetStyleSheet().GetPosition();
        ParseResult result = rule.Evaluate(context);
        if (result == ParseResult.NoMatch) {
            return Rewind(context, position);
        }
        ParseScope scope = context.GetFirstNode();
        // On success the chosen rule is stored in the first scope, but only when that scope's rule
        // is this evaluator.
        if (scope != null && ReferenceEquals(scope.GetRule(), this)) {
            scope.SetValue<RuleMatcher.Rule>(StringTable5.Lookup(-845062681), rule);
        }
        return result;
    }
    private ParseResult Rewind(IDocumentContext2 context, int position) {
        context.GetStyleSheet().SetPosition(position);
        return ParseResult.NoMatch;
    }
}
