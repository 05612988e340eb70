/// <summary>
/// Operand component that holds a node sequence. Running it empties that sequence, and two operands
/// match when the base matches and they hold the same sequence instance or none at all.
/// </summary>
internal sealed class TargetedOperand : ComponentBase3 {
    private readonly NodeSequence nodes;
    internal TargetedOperand(TokenKind3 token, NodeSequence nodes) : base(ComponentKind.Operand, token) {
        this.nodes = nodes;
    }
    internal TargetedOperand(TokenKind3 token, byte flags, NodeSequence nodes) : base(ComponentKind.Operand, token, flags) {
        this.nodes = nodes;
    }
    internal NodeSequence GetTarget2() {
        return nodes;
    }
    /// <summary>
    /// With a null sequence, Run does nothing.
    /// </summary>
    internal override void Run() {
        if (nodes != null) {
            nodes.Clear();
        }
    }
    internal override bool Matches(ComponentBase3 other, bool strict = true) {
        if (!base.Matches(other, strict)) {
            return false;
        }
        TargetedOperand candidate = other as TargetedOperand;
        if (candidate == null) {
            return false;
        }
        // Sequences are compared by identity, so two distinct sequences holding the same nodes do
        // not match.
        return nodes == null && candidate.nodes == null || object.ReferenceEquals(nodes, candidate.nodes);
    }
}
