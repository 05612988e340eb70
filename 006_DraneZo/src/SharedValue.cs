/*
 * Name node built from an identifier expression. Resolution yields that context as a single
 * element, and visitors receive VisitName. WithValue creates a new node only when given a
 * different identifier reference and otherwise returns this one.
 */
#nullable enable
internal sealed partial class SharedValue : ContextHolderBase2 {
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    private static SharedValue Create(IdentifierExpression2 a) {
        return new SharedValue(a);
    }

    internal override ElementBase ResolveValue(ref ExpressionContext.NodeEnumerator a) {
        return a.NextSingle((ElementBase)GetContext());
    }

    protected internal override object Accept(NodeVisitor a) {
        return a.VisitName(this);
    }

    public SharedValue WithValue(IdentifierExpression2 a) {
        if ((object)a != (object)GetContext()) {
            return Create(a);
        }

        return this;
    }
}
