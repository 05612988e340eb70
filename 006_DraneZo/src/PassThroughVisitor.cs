/*
 * Leaf node that gives no default result and dispatches to the visitor's literal handler.
 */
#nullable enable
[Register]
internal sealed class PassThroughVisitor : FillableResource {
    internal override ElementBase GetDefaultResult(ref ExpressionContext.NodeEnumerator a) {
        return null;
    }

    protected internal override object Accept(NodeVisitor a) {
        return a.VisitLiteral(this);
    }
}
