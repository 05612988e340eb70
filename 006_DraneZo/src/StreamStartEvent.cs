/// <summary>
/// A TwoOperandNode with fixed priority 1 that builds EventKind.StreamStart, prints a fixed decoded
/// string and dispatches itself to an IAcceptor's Visit.
/// </summary>
internal sealed class StreamStartEvent : TwoOperandNode
{
    [System.Runtime.CompilerServices.SpecialName]
    public override int GetPriority()
    {
        return 1;
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal override EventKind Build()
    {
        return EventKind.StreamStart;
    }

    public override string ToString()
    {
        return StringDecoder2.GetString(1579473252);
    }

    public override void Accept(IAcceptor visitor)
    {
        visitor.Visit(this);
    }
}
