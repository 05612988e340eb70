/// <summary>
/// A resource node whose reference visit yields null and which dispatches visitors to VisitPragma.
/// </summary>
[Register]
internal sealed class VisitorAdapter : FillableResource {
    internal override ElementBase VisitRef(ref ExpressionContext.NodeEnumerator enumerator) => null;
    protected internal override object Accept(NodeVisitor visitor) => visitor.VisitPragma(this);
}
