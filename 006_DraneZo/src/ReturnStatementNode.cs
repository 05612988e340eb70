/// <summary>
/// Syntax node of kind ReturnStatement that holds one expression, set only through the constructor.
/// WithExpression returns the same node when given the same reference and a new node otherwise.
/// Emit passes the expression to the enumerator as an optional element, and Accept dispatches to
/// the visitor's VisitIterator.
/// </summary>
internal sealed class ReturnStatementNode : FillableResource {
    private ListBackedPropertyHost expression;
    public ReturnStatementNode(ListBackedPropertyHost expression) : base(NodeKind5.ReturnStatement) {
        SetExpression(expression);
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    internal ListBackedPropertyHost GetExpression() {
        return expression;
    }
    private void SetExpression(ListBackedPropertyHost value) {
        expression = value;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    private static ReturnStatementNode Create(ListBackedPropertyHost expression) {
        return new ReturnStatementNode(expression);
    }
    internal override ElementBase Emit(ref ExpressionContext.NodeEnumerator enumerator) {
        return enumerator.NextOptional(GetExpression());
    }
    protected internal override object Accept(NodeVisitor visitor) {
        return visitor.VisitIterator(this);
    }
    public ReturnStatementNode WithExpression(ListBackedPropertyHost value) {
        // Reference comparison, not equality, decides reuse, so an equal but distinct expression
        // still yields a new node.
        if (!object.ReferenceEquals(value, GetExpression())) {
            return Create(value);
        }
        return this;
    }
}
