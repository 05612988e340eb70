/// <summary>
/// Adapts the IVisitor&lt;IPatchApplier&gt; callbacks to a single INodeVisitor. Every CanVisit
/// check returns true, and each Visit callback wraps its descriptor in a matching node object and
/// forwards it with the same applier.
/// </summary>
internal sealed class NodeVisitor : IVisitor<IPatchApplier> {
    private readonly INodeVisitor nodeVisitor;
    public NodeVisitor(INodeVisitor visitor) {
        nodeVisitor = visitor;
    }
    bool IVisitor<IPatchApplier>.CanVisit(IDescriptor descriptor, IPatchApplier applier) {
        return true;
    }
    bool IVisitor<IPatchApplier>.CanVisitMember(IDescriptor owner, IDescriptor member, IPatchApplier applier) {
        return true;
    }
    bool IVisitor<IPatchApplier>.CanVisitMember(IAttributeInfo attribute, IDescriptor member, IPatchApplier applier) {
        return true;
    }
    void IVisitor<IPatchApplier>.VisitParameter(IDescriptor descriptor, IPatchApplier applier) {
        nodeVisitor.Visit(new ParameterNode(descriptor), applier);
    }
    /// <summary>
    /// The source and target types are not passed on; only the descriptor goes into the CallNode2.
    /// </summary>
    void IVisitor<IPatchApplier>.VisitCall(IDescriptor descriptor, System.Type sourceType, System.Type targetType, IPatchApplier applier) {
        nodeVisitor.Visit(new CallNode2(descriptor), applier);
    }
    void IVisitor<IPatchApplier>.VisitConstant(IDescriptor descriptor, IPatchApplier applier) {
        nodeVisitor.Visit(new ConstantNode2(descriptor), applier);
    }
    /// <summary>
    /// scopeType is likewise dropped here; the node built for a scope is a ScopeContext.
    /// </summary>
    void IVisitor<IPatchApplier>.VisitScope(IDescriptor descriptor, System.Type scopeType, IPatchApplier applier) {
        nodeVisitor.Visit(new ScopeContext(descriptor), applier);
    }
    void IVisitor<IPatchApplier>.VisitLambda(IDescriptor descriptor, IPatchApplier applier) {
        nodeVisitor.Visit(new LambdaNode2(descriptor), applier);
    }
}
