/// <summary>
/// A two-operand node with priority -1 that builds EventKind.SequenceEnd, prints a decoded string,
/// and passes itself to the visitor.
/// </summary>
internal sealed class SequenceEndNode : TwoOperandNode {
    public override int GetPriority() {
        return -1;
    }

    internal override EventKind Build() {
        return EventKind.SequenceEnd;
    }

    public override string ToString() {
        return StringDecoder2.GetString(1579474682);
    }

    public override void __n8434553e4cedd6c23429b2a2(IAcceptor visitor) {
        visitor.__n56c561691aeb901fd37c99a2(this);
    }
}
