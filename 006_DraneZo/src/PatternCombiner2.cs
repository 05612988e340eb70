/// <summary>
/// Node of kind AssignmentPattern that pairs a left ElementBase with a right
/// ListBackedPropertyHost. WithOperands returns this node when both given operands equal the
/// current ones by ==, and otherwise builds a new node, so callers rebuild only when something
/// changed.
/// </summary>
internal sealed class PatternCombiner2 : ElementBase
{
    internal ListBackedPropertyHost rightOperand;

    private ElementBase leftOperand;

    public PatternCombiner2(ElementBase value, ListBackedPropertyHost target)
        : base(NodeKind5.AssignmentPattern)
    {
        this.SetLeftOperand(value);
        this.rightOperand = target;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    internal ElementBase GetLeftOperand() { return this.leftOperand; }
    private void SetLeftOperand(ElementBase value) { this.leftOperand = value; }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    internal ListBackedPropertyHost GetRightOperand() { return this.rightOperand; }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    private static PatternCombiner2 Create(ElementBase sourceNode, ListBackedPropertyHost targetNode)
    {
        return new PatternCombiner2(sourceNode, targetNode);
    }

    /// <summary>
    /// The right operand is cast to ElementBase so both sides go to the enumerator as a pair.
    /// </summary>
    internal override ElementBase Combine(ref ExpressionContext.NodeEnumerator enumerator) { return enumerator.NextPair(this.GetLeftOperand(), (ElementBase)this.GetRightOperand()); }
    /// <summary>
    /// Visiting dispatches to the visitor's VisitWhileStatement overload with this node.
    /// </summary>
    protected internal override object Accept(NodeVisitor visitor) { return visitor.VisitWhileStatement(this); }

    public PatternCombiner2 WithOperands(ElementBase value, ListBackedPropertyHost target)
    {
        if (!(value == this.GetLeftOperand() && target == this.GetRightOperand())) { return Create(value, target); }

        return this;
    }
}
