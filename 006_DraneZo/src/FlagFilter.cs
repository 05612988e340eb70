/// <summary>
/// True only when the target has every bit in flags. For example, flags 0b101 matches target flags
/// 0b111 but not 0b100, and empty flags always match.
/// </summary>
internal sealed class FlagFilter : BoolExpression<ScopeContext2> {
    private readonly NodeFlags flags;

    public FlagFilter(NodeFlags flags) {
        this.flags = flags;
    }

    public override bool Evaluate222(ScopeContext2 context) {
        int matched = (int)flags & (int)context.GetTarget().GetFlags();
        return matched == (int)flags;
    }
}
