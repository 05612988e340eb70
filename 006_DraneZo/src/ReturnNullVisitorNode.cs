/// <summary>
/// Node whose ResolveTarget always returns null and which sends visitors to the Visit overload that
/// takes this node.
/// </summary>
[Register]
internal sealed class ReturnNullVisitorNode : ListBackedPropertyHost
{
    internal override ElementBase ResolveTarget(ref ExpressionContext.NodeEnumerator enumerator) { return null; }
    protected internal override object Accept(NodeVisitor visitor)
    {
        NodeVisitor target = visitor;
        return target.Visit(this);
    }
}
