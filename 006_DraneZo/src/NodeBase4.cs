/*
 * An abstract node that owns a fixed ReadOnlyArray of FillableResource items, set once in the
 * constructor, and passes NodeKind5.Program to its base. Two lists are kept in base attribute
 * slots rather than in fields: NamedValue6 in slot 1 and LineSplitter in slot 2, read back by
 * casting. Subclasses supply the owner, readiness, a bool hook and the factory that WithItems uses
 * to build a changed node.
 */
using System.Collections.Generic;

internal abstract class NodeBase4 : ElementBase, IListHolder
{
    private readonly ReadOnlyArray<FillableResource> items;

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public ReadOnlyArray<FillableResource> GetItems() => this.items;

    public abstract ItemKind5 GetOwner();
    public abstract bool IsReady();
    protected abstract void __n6afff1b1ba3a8c77a88cde60(bool value);
    protected abstract NodeBase4 __n3ed3defbd685fc718b5ce79d(ReadOnlyArray<FillableResource> items);

    protected NodeBase4(ReadOnlyArray<FillableResource> items) : base(NodeKind5.Program)
    {
        this.items = items;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    [System.Runtime.CompilerServices.SpecialName]
    public List<NamedValue6> __nb848af6e857ebad8647350ad()
    {
        // The index must match SetSegments; the direct cast throws if the slot holds a value of
        // another type.
        return (List<NamedValue6>)GetAttribute(1);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    [System.Runtime.CompilerServices.SpecialName]
    public void SetSegments(List<NamedValue6> value)
    {
        SetAttribute(1, value);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    [System.Runtime.CompilerServices.SpecialName]
    public List<LineSplitter> __n4b6538dafab2f5f177150668()
    {
        return (List<LineSplitter>)GetAttribute(2);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    [System.Runtime.CompilerServices.SpecialName]
    public void __n48850933e3e35a87edca862b(List<LineSplitter> value)
    {
        SetAttribute(2, value);
    }

    internal sealed override ElementBase Resolve(ref ExpressionContext.NodeEnumerator enumerator)
    {
        // Child resolution draws from the items array through the enumerator's NextFromList.
        return enumerator.NextFromList<FillableResource>(this.GetItems());
    }

    protected internal sealed override object __n8434553e4cedd6c23429b2a2(NodeVisitor visitor)
    {
        return visitor.VisitConstraint(this);
    }

    /// <summary>
    /// この参照を指定の値を持つ参照と交換します。
    /// </summary>
    /// <param name="items"></param>
    /// <returns></returns>
    public NodeBase4 WithItems(ReadOnlyArray<FillableResource> items)
    {
        // When SameItems reports a match, the current node is returned, so unchanged input yields
        // the same reference. Otherwise the subclass factory builds the replacement, and this
        // node's items stay as they were.
        if (items.SameItems(this.GetItems()))
            return this;
        else
            return __n3ed3defbd685fc718b5ce79d(items);
    }
}
