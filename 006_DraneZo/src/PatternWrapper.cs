/// <summary>
/// Pattern node of kind ObjectPattern that holds a list of child expressions.
/// </summary>
internal sealed class PatternWrapper : ExportedFunction
{
    private readonly NodeList<Expression4> inner;

    public PatternWrapper(NodeList<Expression4> unwrapTypes)
        : base(NodeKind2.ObjectPattern)
    {
        inner = unwrapTypes;
    }

    internal NodeList<Expression4> GetInner()
    {
        return inner;
    }

    private static PatternWrapper Create(NodeList<Expression4> items)
    {
        return new PatternWrapper(items);
    }

    internal override Expression4 Evaluate(ref NodeSequence.NodeEnumerator enumerator)
    {
        return enumerator.TakeFromList<Expression4>(GetInner());
    }

    protected internal override object Accept(IVisitor2 visitor)
    {
        return visitor.__n9b58c3119482bbee17995e07(this);
    }

    /// <summary>
    /// Returns this instance when ajpp reports a match with the current list. Otherwise it builds a
    /// new node, so unchanged rewrites keep the same node identity.
    /// </summary>
    public PatternWrapper WithInner(NodeList<Expression4> items)
    {
        return (!items.ajpp(GetInner())) ? Create(items) : this;
    }
}
