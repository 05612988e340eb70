/*
 * Immutable node of kind WithStatement pairing a ListBackedPropertyHost on the left with a
 * FillableResource on the right, both set only by the constructor. Combine hands both operands to
 * the enumerator's NextPair, Accept dispatches to the visitor's VisitAlias, and WithOperands
 * returns this node when both operands are the same instances, otherwise a new node.
 */
using System.Runtime.CompilerServices;

internal sealed class WithStatementNode : FillableResource
{
    private ListBackedPropertyHost b;
    private FillableResource c;

    public WithStatementNode(ListBackedPropertyHost left, FillableResource right) : base(NodeKind5.WithStatement)
    {
        SetLeft(left);
        SetRight(right);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal ListBackedPropertyHost GetLeft()
    {
        return b;
    }
    private void SetLeft(ListBackedPropertyHost a)
    {
        b = a;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal FillableResource GetRight()
    {
        return c;
    }
    private void SetRight(FillableResource a)
    {
        c = a;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private static WithStatementNode Create(ListBackedPropertyHost left, FillableResource right)
    {
        return new WithStatementNode(left, right);
    }
    internal override ElementBase Combine(ref ExpressionContext.NodeEnumerator visitor)
    {
        return visitor.NextPair(GetLeft(), GetRight());
    }
    protected internal override object Accept(NodeVisitor visitor)
    {
        return visitor.VisitAlias(this);
    }
    public WithStatementNode WithOperands(ListBackedPropertyHost left, FillableResource right)
    {
        // Casting to object forces a reference comparison, bypassing any == overload on the
        // operand types, so equal but distinct operands still yield a new node.
        if ((object) left == GetLeft() && (object) right == GetRight())
        {
            return this;
        }

        return Create(left, right);
    }
}
