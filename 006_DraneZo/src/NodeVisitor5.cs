/// <summary>
/// Node that resolves no reference and, in Accept, hands itself to the visitor's matching method
/// and returns that method's result.
/// </summary>
[fvo]
internal sealed class NodeVisitor5 : AstNode
{
    internal override Expression4 ResolveReference(ref NodeSequence.NodeEnumerator enumerator)
    {
        return null;
    }

    protected internal override object Accept(IVisitor2 visitor)
    {
        return visitor.__nde71bccf35d998bee371a7f3(this);
    }
}
