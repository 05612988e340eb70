/// <summary>
/// Evaluates to true when the resolver's value equals the owner's TagKind.Option15 numeric value.
/// </summary>
internal class ValueMatcher : ResolvedNode {
    public override bool Evaluate(ValueContext context) {
        return this.GetResolver().GetValue() == context.GetCurrentNode()
            .GetOwner().GetNumericValue(TagKind.Option15);
    }
}
