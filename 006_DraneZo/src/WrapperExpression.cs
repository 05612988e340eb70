/// <summary>
/// Expression node of kind RestElement that wraps a single argument expression. Transform passes
/// that argument to the enumerator's TakeSingle. WithArgument gives a new node rather than changing
/// this one.
/// </summary>
internal sealed class WrapperExpression : Expression4
{
    private Expression4 argument;

    public WrapperExpression(Expression4 argument) : base(NodeKind2.RestElement)
    {
        SetArgument(argument);
    }

    internal Expression4 Argument()
    {
        return argument;
    }

    private void SetArgument(Expression4 value)
    {
        argument = value;
    }

    private static WrapperExpression Create(Expression4 value)
    {
        return new WrapperExpression(value);
    }

    internal override Expression4 Transform(ref NodeSequence.NodeEnumerator enumerator)
    {
        return enumerator.TakeSingle(Argument());
    }

    protected internal override object Accept(IVisitor2 visitor)
    {
        return visitor.Visit(this);
    }

    public WrapperExpression WithArgument(Expression4 value)
    {
        // Returns this same node when the same object is passed back, so nothing is allocated when
        // the argument is unchanged.
        if (ReferenceEquals(value, Argument()))
        {
            return this;
        }
        return Create(value);
    }
}
