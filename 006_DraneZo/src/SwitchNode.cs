/// <summary>
/// Switch statement node whose selector and case list are set only in the constructor. Visitors
/// reach VisitSwitch through Accept. Rewrite hands the selector and then the cases to the context
/// enumerator. With returns this same node when neither part differs, and otherwise builds a new
/// node through Create.
/// </summary>
internal sealed class SwitchNode : FillableResource
{
    private readonly ReadOnlyArray<SwitchCaseExpression> items; // switch-case elements
    private ListBackedPropertyHost selector;

    public SwitchNode(ListBackedPropertyHost indicator, ReadOnlyArray<SwitchCaseExpression> statement) : base(NodeKind5.SwitchStatement)
    {
        this.SetSelector(indicator);
        this.items = statement;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]

    internal ListBackedPropertyHost GetSelector()
    {
        return this.selector;
    }
    private void SetSelector(ListBackedPropertyHost selector)
    {
        this.selector = selector;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]

    internal ReadOnlyArray<SwitchCaseExpression> GetItems()
    {
        return this.items;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]

    private static SwitchNode Create(ListBackedPropertyHost selector, ReadOnlyArray<SwitchCaseExpression> switchStatement)
    {
        return new SwitchNode(selector, switchStatement);
    }

    internal override ElementBase Rewrite(ref ExpressionContext.NodeEnumerator context)
    {
        // The selector goes first and the case list second, so the context moves to them in that
        // order.
        return context.NextThenList<SwitchCaseExpression>(this.GetSelector(), this.GetItems());
    }


    protected internal override object Accept(NodeVisitor visitor)
    {
        return visitor.VisitSwitch(this);
    }

    public SwitchNode With(ListBackedPropertyHost selector, ReadOnlyArray<SwitchCaseExpression> switchStatement)
    {
        // The selector is compared by reference and the cases by SameItems. Both must match for
        // this node to be reused, so an equal but distinct selector object still yields a new
        // node.
        if ((object)selector == (object)this.GetSelector())
        {
            if (switchStatement.SameItems(this.GetItems()))
            {
                return this;
            }
        }
        return SwitchNode.Create(selector, switchStatement);
    }
}
