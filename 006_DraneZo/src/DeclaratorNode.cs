/*
 * Node of kind VariableDeclarator that pairs an element with a property host. Both parts are set
 * only in the constructor; Update returns this node when neither part changed and a new node
 * otherwise.
 */
using System.Runtime.CompilerServices;

internal sealed class DeclaratorNode : ElementBase
{
    public DeclaratorNode(ElementBase ex, ListBackedPropertyHost ty)
        : base(NodeKind5.VariableDeclarator)
    {
        SetLeft(ex);
        SetRight(ty);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal ElementBase Left()
    {
        return left;
    }

    private void SetLeft(ElementBase value)
    {
        left = value;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal ListBackedPropertyHost Right()
    {
        return right;
    }

    private void SetRight(ListBackedPropertyHost value)
    {
        right = value;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private static DeclaratorNode Create(ElementBase ex, ListBackedPropertyHost ty)
    {
        return new DeclaratorNode(ex, ty);
    }
    internal override ElementBase Rewrite(ref ExpressionContext.NodeEnumerator context)
    {
        // Passes left first and right second, matching the enumerator's first-then-optional order.
        return context.NextFirstThenOptional(Left(), Right());
    }

    protected internal override object __n8434553e4cedd6c23429b2a2(NodeVisitor visitor)
    {
        // Visitor dispatch for this node goes to VisitLabel.
        return visitor.VisitLabel(this);
    }
    public DeclaratorNode Update(ElementBase ex, ListBackedPropertyHost ty)
    {
        // Compares with ==, so callers can detect "no change" because the same instance is
        // returned.
        if (ex == Left() && ty == Right())
            return this;
        return Create(ex, ty);
    }
    private ElementBase left;
    private ListBackedPropertyHost right;
}
