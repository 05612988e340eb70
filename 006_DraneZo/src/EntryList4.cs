/*
 * Holds an immutable list of member entries for a ClassBody node. The list is set once in the
 * constructor and handed to visitors; WithEntries replaces it only by building a new node.
 */
using System.Runtime.CompilerServices;

internal sealed class EntryList4 : ElementBase
{
    private ReadOnlyArray<MemberInfo2> entries;

    public EntryList4(ReadOnlyArray<MemberInfo2> value) : base(NodeKind5.ClassBody)
    {
        SetEntries(value);
    }

    private void SetEntries(ReadOnlyArray<MemberInfo2> value)
    {
        // A null list is stored as an empty ReadOnlyArray, so GetEntries never returns null.
        if (value == null)
        {
            this.entries = new ReadOnlyArray<MemberInfo2>();
            return;
        }

        this.entries = value;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal ReadOnlyArray<MemberInfo2> GetEntries()
    {
        return this.entries;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private static EntryList4 Create(ReadOnlyArray<MemberInfo2> value)
    {
        return new EntryList4(value);
    }

    internal override ElementBase Resolve(ref ExpressionContext.NodeEnumerator visitor)
    {
        return visitor.NextFromList(GetEntries());
    }

    protected internal override object __n8434553e4cedd6c23429b2a2(NodeVisitor visitor)
    {
        return visitor.VisitSequence(this);
    }

    public EntryList4 WithEntries(ReadOnlyArray<MemberInfo2> newSuper)
    {
        // Matching items return this same node, so a rewrite that changes nothing keeps the
        // instance.
        if (newSuper.SameItems(GetEntries()))
        {
            return this;
        }

        return Create(newSuper);
    }
}
