/// <summary>
/// Processor whose TryResolve always returns null and whose Accept passes itself to visitor.Visit.
/// </summary>
internal sealed class VisitorAcceptor : ProcessorBase
{
    internal override ElementBase TryResolve(ref ExpressionContext.NodeEnumerator enumerator)
    {
        return null;
    }

    protected internal override object Accept(IVisitor visitor)
    {
        return visitor.Visit(this);
    }
}
