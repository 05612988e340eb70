/// <summary>
/// Syntax node for a switch case that holds an expression and a read-only array of match items,
/// both fixed at construction. Rewrite hands the expression and then the array to the visitor's
/// enumerator. AcceptVisitor dispatches to VisitSwitchSection. Update returns this same node when
/// the expression is the same reference and the array holds the same items; otherwise it builds a
/// new node. A rewrite that changes nothing therefore keeps node identity, and changed parts
/// produce a new node.
/// </summary>
internal sealed class SwitchCaseExpression : ElementBase
{
    private readonly ReadOnlyArray<FillableResource> _hashCode;
    private ListBackedPropertyHost _list;
    public SwitchCaseExpression(ListBackedPropertyHost list, ReadOnlyArray<FillableResource> hashCode) : base(NodeKind5.SwitchCase)
    {
        SetExpression(list);
        _hashCode = hashCode;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    internal ListBackedPropertyHost GetExpression()
    {
        return this._list;
    }
    private void SetExpression(ListBackedPropertyHost value)
    {
        this._list = value;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    internal ReadOnlyArray<FillableResource> GetMatchSet()
    {
        return this._hashCode;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    private static SwitchCaseExpression Create(ListBackedPropertyHost list, ReadOnlyArray<FillableResource> hashCode)
    {
        return new SwitchCaseExpression(list, hashCode);
    }
    internal override ElementBase Rewrite(ref ExpressionContext.NodeEnumerator visitor)
    {
        return visitor.NextFirstNonNullThenList<FillableResource>((ElementBase)this.GetExpression(), this.GetMatchSet());
    }
    protected internal override object AcceptVisitor(NodeVisitor visitor)
    {
        return visitor.VisitSwitchSection(this);
    }
    public SwitchCaseExpression Update(ListBackedPropertyHost list, ReadOnlyArray<FillableResource> hashCode)
    {
        if ((object)list == (object)this.GetExpression() && hashCode.SameItems(this.GetMatchSet()))
        {
            return this;
        }

        return Create(list, hashCode);
    }
}
