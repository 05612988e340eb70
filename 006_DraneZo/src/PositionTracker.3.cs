/// <summary>
/// Node whose reported position starts at the one it was created with and moves right along the
/// same line as Advance is called.
/// </summary>
internal sealed class PositionTracker : PositionedNodeBase
{
    private Position codepoint;

    private PositionTracker(
        NodeContext evaluationContext,
        IContext serializationData,
        Position position
    )
        : base(evaluationContext, serializationData, position)
    {
        codepoint = position;
    }

    public override Position GetPosition()
    {
        return codepoint;
    }

    /// <summary>
    /// The only way to build one, since the constructor is private.
    /// </summary>
    internal static PositionTracker Create(
        NodeContext evaluationContext,
        IContext serializationData,
        Position position
    )
    {
        return new PositionTracker(evaluationContext, serializationData, position);
    }

    public void Advance()
    {
        Advance(1);
    }

    public void Advance(int count)
    {
        codepoint = new Position(codepoint.GetLine(), codepoint.GetColumn() + count);
    }
}
