/*
 * Wraps one ListBackedPropertyHost as an expression node of kind Decorator. During transforms it
 * hands that inner value to the enumerator, and for visitors it dispatches to VisitExpression.
 * Nodes are never changed in place: WithInner returns this node when the reference is the same and
 * a new node otherwise.
 */
#nullable disable

internal sealed class DecoratorNode : ElementBase
{
    private ListBackedPropertyHost inner;

    public DecoratorNode(ListBackedPropertyHost a) : base(NodeKind5.Decorator)
    {
        SetInner(a);
    }

    internal ListBackedPropertyHost GetInner()
    {
        return inner;
    }

    private void SetInner(ListBackedPropertyHost a)
    {
        inner = a;
    }

    private static DecoratorNode Create(ListBackedPropertyHost a)
    {
        return new DecoratorNode(a);
    }

    internal override ElementBase AcceptTransform(ref ExpressionContext.NodeEnumerator a)
    {
        return a.NextSingle(GetInner());
    }

    protected internal override object __n8434553e4cedd6c23429b2a2(NodeVisitor a)
    {
        return a.VisitExpression(this);
    }

    public DecoratorNode WithInner(ListBackedPropertyHost a)
    {
        if (ReferenceEquals(a, GetInner()))
        {
            return this;
        }
        return Create(a);
    }
}
