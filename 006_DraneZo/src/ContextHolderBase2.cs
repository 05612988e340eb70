/// <summary>
/// Abstract element base that stores an IdentifierExpression2 passed to the constructor, with a
/// private setter so subclasses cannot replace it later. Its explicit IDocumentSource.GetSource
/// returns that same context as the document source.
/// </summary>
internal abstract class ContextHolderBase2 : ElementBase, IDocumentSource {
    private IdentifierExpression2 context;
    protected ContextHolderBase2(IdentifierExpression2 value, NodeKind5 kind) : base(kind) {
        SetContext(value);
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public IdentifierExpression2 GetContext() {
        return context;
    }
    private void SetContext(IdentifierExpression2 value) {
        context = value;
    }
    ListBackedPropertyHost IDocumentSource.GetSource() {
        return GetContext();
    }
}
