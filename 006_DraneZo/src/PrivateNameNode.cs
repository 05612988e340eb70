/// <summary>
/// Syntax node of kind PrivateIdentifier that only stores a name; TryBind always returns null, so
/// it never binds to an expression, and visitors reach it through Accept.
/// </summary>
[SyntaxNode]
internal sealed class PrivateNameNode : AstNode
{
    public PrivateNameNode(string a) : base(NodeKind2.PrivateIdentifier)
    {
        SetIdentifierName(a);
    }
    internal string GetIdentifierName()
    {
        return identifierName;
    }
    private void SetIdentifierName(string a)
    {
        identifierName = a;
    }
    internal override Expression4 TryBind(ref NodeSequence.NodeEnumerator a)
    {
        return null;
    }
    protected internal override object Accept(IVisitor2 a)
    {
        return a.Visit(this);
    }
    private string identifierName;
}
