/*
 * An expression node holding body, handler and finalizer expressions. It always reports void as
 * its value type and Try as its kind.
 */
using System;

internal sealed class TryExpression : Expression
{
    private Expression body;
    private Expression handler;
    private Expression finalizer;

    internal TryExpression(Expression body, Expression handler, Expression finalizer)
    {
        this.finalizer = finalizer;
        this.body = body;
        this.handler = handler;
    }

    public sealed override Type ValueType()
    {
        return typeof(void);
    }

    public sealed override ExpressionKind Kind()
    {
        return ExpressionKind.Try;
    }

    internal Expression GetBody()
    {
        return body;
    }

    internal Expression GetHandler()
    {
        return handler;
    }

    internal Expression GetFinalizer()
    {
        return finalizer;
    }

    /// <summary>
    /// Dispatch goes to VisitWrapper rather than to a try-specific method, so visitors handle this
    /// node there.
    /// </summary>
    protected internal override void Accept(ContentVisitor visitor)
    {
        visitor.VisitWrapper(this);
    }
}
