/*
 * Immutable expression-statement node holding a single expression; WithExpression returns the same
 * instance when the expression is unchanged and otherwise builds a copy through the overridable
 * Rebuild.
 */
using System.Runtime.CompilerServices;

internal class ExpressionStatementNode : FillableResource
{
    public ExpressionStatementNode(ListBackedPropertyHost a) : base(NodeKind5.ExpressionStatement)
    {
        this.SetExpression(a);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal ListBackedPropertyHost GetExpression()
    {
        return this.expression;
    }

    private void SetExpression(ListBackedPropertyHost a)
    {
        this.expression = a;
    }

    protected virtual ExpressionStatementNode Rebuild(ListBackedPropertyHost a)
    {
        return new ExpressionStatementNode(a);
    }

    /// <summary>
    /// Hands the one expression to the enumerator as this node's only child.
    /// </summary>
    internal override sealed ElementBase Accept(ref ExpressionContext.NodeEnumerator a)
    {
        return a.NextSingle(this.GetExpression());
    }

    protected internal override sealed object AcceptVisitor(NodeVisitor a)
    {
        return a.VisitField(this);
    }

    public ExpressionStatementNode WithExpression(ListBackedPropertyHost a)
    {
        // Returning this when nothing changed avoids allocating a new node.
        if (a == this.GetExpression())
        {
            return this;
        }
        return this.Rebuild(a);
    }

    private ListBackedPropertyHost expression;
}
