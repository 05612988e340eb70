/*
 * Wraps one inner list-backed node as a ChainExpression node. Rewriting hands the inner node to
 * the enumerator's NextSingle, and Update builds a new wrapper only when it is given a different
 * inner reference.
 */
using System.Runtime.CompilerServices;

internal sealed class ChainWrapper : ListBackedPropertyHost
{
    private ListBackedPropertyHost inner;

    public ChainWrapper(ListBackedPropertyHost inner) : base(NodeKind5.ChainExpression)
    {
        SetInner(inner);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal ListBackedPropertyHost GetInner()
    {
        return inner;
    }

    private void SetInner(ListBackedPropertyHost value)
    {
        inner = value;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private static ChainWrapper Create(ListBackedPropertyHost inner)
    {
        return new ChainWrapper(inner);
    }

    internal override ElementBase Rewrite(ref ExpressionContext.NodeEnumerator enumerator)
    {
        return enumerator.NextSingle(GetInner());
    }

    protected internal override object Accept(NodeVisitor visitor)
    {
        return visitor.VisitThrow(this);
    }

    /// <summary>
    /// Reference equality decides, not value equality; passing the current inner node returns this
    /// same instance, so callers can detect a change by comparing references.
    /// </summary>
    public ChainWrapper Update(ListBackedPropertyHost inner)
    {
        if (!ReferenceEquals(inner, GetInner()))
        {
            return Create(inner);
        }

        return this;
    }
}
