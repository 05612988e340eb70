/*
 * Holds the item list of an array pattern node and exposes it for child enumeration, visitor
 * dispatch and immutable updates. Resolve passes the items to the enumerator, which returns the
 * next optional item from that list.
 */
using System.Runtime.CompilerServices;

internal sealed class ArrayPattern : DeclarationSource
{
    private readonly ReadOnlyArray<ElementBase> _items;

    public ArrayPattern(ReadOnlyArray<ElementBase> items)
        : base(NodeKind5.ArrayPattern)
    {
        _items = items;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal ReadOnlyArray<ElementBase> GetItems()
    {
        return _items;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private static ArrayPattern Create(ReadOnlyArray<ElementBase> items)
    {
        return new ArrayPattern(items);
    }

    internal override ElementBase Resolve(ref ExpressionContext.NodeEnumerator enumerator)
    {
        return enumerator.NextOptionalFromList<ElementBase>(GetItems());
    }

    protected internal override object Accept(NodeVisitor visitor)
    {
        return visitor.VisitModule(this);
    }

    /// <summary>
    /// Returns this same instance when SameItems reports a match, so an unchanged rewrite allocates
    /// nothing and keeps node identity, letting callers detect change by reference.
    /// </summary>
    public ArrayPattern WithItems(ReadOnlyArray<ElementBase> items)
    {
        if (items.SameItems(GetItems()))
        {
            return this;
        }
        return Create(items);
    }
}
