[System.Runtime.InteropServices.ComVisible(true)]
[ComVisible(CompatibilityLevel.Standard)]
internal sealed partial class ExpressionNode : ExpressionNodeBase
{
    /// <summary>
    /// Dispatch calls this node without a null check, so Create must be given a non-null node.
    /// </summary>
    private readonly INode _inner;

    private ExpressionNode(NodeOwner owner, INode inner)
        : base(owner)
    {
        _inner = inner;
    }

    internal static ExpressionNode Create(NodeOwner owner, INode inner)
    {
        return new ExpressionNode(owner, inner);
    }

    public override void Visit(INodeVisitor visitor)
    {
        // Visitors reach this wrapper through VisitExpression, not through the wrapped node's own
        // visit method.
        visitor.VisitExpression(this);
    }

    protected override void Dispatch(NodeWriter writer)
    {
        // Writing is handed entirely to the wrapped node.
        _inner.Write(writer);
    }
}
