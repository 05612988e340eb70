internal sealed partial class ReferenceNode : ContextHolderBase2 {
    /// <summary>
    /// Passes the held context, cast to ElementBase, to the enumerator's NextSingle and returns its
    /// result; an InvalidCastException results if the context has another type.
    /// </summary>
    internal override ElementBase Evaluate(ref ExpressionContext.NodeEnumerator enumerator) {
        return enumerator.NextSingle((ElementBase)GetContext());
    }

    protected internal override object __n8434553e4cedd6c23429b2a2(NodeVisitor visitor) {
        return visitor.VisitReference(this);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    private static ReferenceNode Create(IdentifierExpression2 target) {
        return new ReferenceNode(target);
    }

    /// <summary>
    /// Returns this same instance when target is the current context by reference, so no node is
    /// allocated; any other target, even an equal one, gets a new node.
    /// </summary>
    public ReferenceNode WithTarget(IdentifierExpression2 target) {
        if ((object)target == (object)GetContext()) {
            return this;
        }
        return Create(target);
    }
}
