/*
 * A node of kind SequenceExpression that holds a list of child expressions given at construction.
 * Resolve passes the list to the enumerator's NextFromList, and visitors are dispatched to
 * VisitOrdering. WithExpressions returns this same node when the new list has the same items and
 * creates a new node only when they differ.
 */
namespace DraneZo;

using System.Runtime.CompilerServices;

internal sealed class SequenceExpressionNode : ListBackedPropertyHost
{
    private ReadOnlyArray<ListBackedPropertyHost> expressions;

    public SequenceExpressionNode(ReadOnlyArray<ListBackedPropertyHost> expressions)
        : base(NodeKind5.SequenceExpression)
    {
        this.expressions = expressions;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal ReadOnlyArray<ListBackedPropertyHost> GetExpressions()
    {
        return expressions;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private static SequenceExpressionNode Create(ReadOnlyArray<ListBackedPropertyHost> expressions)
    {
        return new SequenceExpressionNode(expressions);
    }

    internal override ElementBase Resolve(ref ExpressionContext.NodeEnumerator enumerator)
    {
        return enumerator.NextFromList(GetExpressions());
    }

    protected internal override object __n8434553e4cedd6c23429b2a2(NodeVisitor visitor)
    {
        return visitor.VisitOrdering(this);
    }

    public SequenceExpressionNode WithExpressions(ReadOnlyArray<ListBackedPropertyHost> expressions)
    {
        // When the items match, nothing is allocated and the caller gets back the very same
        // reference.
        if (!expressions.SameItems(GetExpressions()))
        {
            return Create(expressions);
        }

        return this;
    }
}
