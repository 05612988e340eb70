/*
 * Expression that wraps another. It reports the inner expression's value type and the kind
 * Wrapper, and Accept visits it as a leaf, so visitors don't reach the inner expression that way.
 */
using System;

internal sealed class WrappedTypeElement : Expression
{
    private readonly Expression inner;

    internal WrappedTypeElement(Expression inner)
    {
        this.inner = inner;
    }

    public sealed override Type ValueType()
    {
        return GetInnerType().ValueType();
    }

    public sealed override ExpressionKind Kind()
    {
        return ExpressionKind.Wrapper;
    }

    internal Expression GetInnerType()
    {
        return inner;
    }

    protected internal override void Accept(ContentVisitor visitor)
    {
        visitor.VisitLeaf(this);
    }
}
