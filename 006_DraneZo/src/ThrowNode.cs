/// <summary>
/// An immutable syntax node of kind ThrowStatement that holds one expression. Emitting it takes
/// that expression through the enumerator, and visitors reach the node through their own visit
/// method. WithExpression returns the same node when given the same reference and a new node
/// otherwise.
/// </summary>
internal sealed class ThrowNode : PropertyValue2
{
    private AstNode expression;
    public ThrowNode(AstNode expression) : base(NodeKind2.ThrowStatement)
    {
        SetExpression(expression);
    }
    internal AstNode GetExpression()
    {
        return expression;
    }
    private void SetExpression(AstNode value)
    {
        expression = value;
    }
    private static ThrowNode Create(AstNode value)
    {
        return new ThrowNode(value);
    }
    internal override Expression4 Emit(ref NodeSequence.NodeEnumerator enumerator)
    {
        return enumerator.TakeSingle((Expression4)GetExpression());
    }
    protected internal override object Accept(IVisitor2 visitor)
    {
        return visitor.__n5e8a9d02f1f8c38a3681efaa(this);
    }
    public ThrowNode WithExpression(AstNode value)
    {
        return ReferenceEquals(GetExpression(), value) ? this : Create(value);
    }
}
