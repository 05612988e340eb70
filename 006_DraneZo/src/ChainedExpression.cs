/*
 * Immutable expression node that pairs one inner node with a list of child nodes and always uses
 * the NodeKind5.NewExpression kind. Rewrite passes the inner node and then the children to the
 * enumerator, and the visitor hook sends the node to VisitYield. Update builds a new node only
 * when something actually changed.
 */
using System.Runtime.CompilerServices;

internal sealed class ChainedExpression : ListBackedPropertyHost
{
    private readonly ReadOnlyArray<ListBackedPropertyHost> children;
    private ListBackedPropertyHost inner;

    public ChainedExpression(ListBackedPropertyHost test, ReadOnlyArray<ListBackedPropertyHost> sub) : base(NodeKind5.NewExpression)
    {
        SetInner(test);
        children = sub;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal ListBackedPropertyHost GetInner()
    {
        return this.inner;
    }

    private void SetInner(ListBackedPropertyHost value)
    {
        this.inner = value;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal ReadOnlyArray<ListBackedPropertyHost> GetChildren()
    {
        return children;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private static ChainedExpression Create(ListBackedPropertyHost test, ReadOnlyArray<ListBackedPropertyHost> sub)
    {
        return new ChainedExpression(test, sub);
    }

    internal override ElementBase Rewrite(ref ExpressionContext.NodeEnumerator arg)
    {
        // The inner node is handed over before the child list, so an enumerator sees them in that
        // order.
        return arg.NextThenList(GetInner(), this.GetChildren());
    }

    protected internal override object __n8434553e4cedd6c23429b2a2(NodeVisitor visitor)
    {
        return visitor.VisitYield(this);
    }

    public ChainedExpression Update(ListBackedPropertyHost test, ReadOnlyArray<ListBackedPropertyHost> sub)
    {
        // The inner node is compared by reference and the children with SameItems. When neither
        // changed, the same instance is returned and nothing is allocated, so a caller can check
        // by reference whether an update had any effect.
        if ((object)test == (object)GetInner() && sub.SameItems(this.GetChildren()))
            return this;
        return Create(test, sub);
    }
}
