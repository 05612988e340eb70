internal sealed class MethodSymbol : ContextualHandler {
    private readonly ReadOnlyArray<DecoratorNode> targetSet;
    private FunctionNode declaringScope;
    private bool requiresBody;
    public MethodSymbol(ListBackedPropertyHost host, bool isLoaded, FunctionNode declaringScope, MemberKind kind, bool requiresBody, ReadOnlyArray<DecoratorNode> targetSet) : base(NodeKind5.MethodDefinition, kind, host, isLoaded) {
        SetDeclaringScope(declaringScope);
        SetRequiresBody(requiresBody);
        this.targetSet = targetSet;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    internal FunctionNode GetDeclaringScope() {
        return declaringScope;
    }
    private void SetDeclaringScope(FunctionNode value) {
        declaringScope = value;
    }
    protected override ListBackedPropertyHost CreateHandler() {
        return GetDeclaringScope();
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    internal bool GetRequiresBody() {
        return requiresBody;
    }
    private void SetRequiresBody(bool value) {
        requiresBody = value;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    internal ReadOnlyArray<DecoratorNode> GetTargetSet() {
        return targetSet;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    private MethodSymbol Copy(ReadOnlyArray<DecoratorNode> targets, ListBackedPropertyHost host, FunctionNode scope) {
        return new MethodSymbol(host, IsLoaded(), scope, GetDictionary(), GetRequiresBody(), targets);
    }
    internal override ElementBase Rewrite(ref ExpressionContext.NodeEnumerator enumerator) {
        return enumerator.NextListThenTwo<DecoratorNode>(GetTargetSet(), (ElementBase)GetStream(), (ElementBase)GetDeclaringScope());
    }
    protected internal override object Accept(NodeVisitor visitor) {
        return visitor.VisitQuery(this);
    }
    public MethodSymbol Rebind(ReadOnlyArray<DecoratorNode> targets, ListBackedPropertyHost host, FunctionNode scope) {
        if (targets.SameItems(GetTargetSet()) && (object)host == (object)GetStream() && (object)scope == (object)GetDeclaringScope()) {
            return this;
        }
        return Copy(targets, host, scope);
    }
}
