using System.Runtime.CompilerServices;

/// <summary>
/// Identifier node that carries only its name; it binds to nothing and visits as a comment.
/// </summary>
[Register]
internal sealed class IdentifierExpression2 : ListBackedPropertyHost
{
    private string identifierName;
    public IdentifierExpression2(string name) : base(NodeKind5.Identifier)
    { SetIdentifierName(name); }
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal string GetIdentifierName()
    {
        return identifierName;
    }
    private void SetIdentifierName(string name)
    {
        identifierName = name;
    }
    /// <summary>
    /// Binding always yields null, so callers must handle an identifier without a bound element.
    /// </summary>
    internal override ElementBase Bind(ref ExpressionContext.NodeEnumerator enumerator)
    { return null; }
    /// <summary>
    /// Dispatches to the comment visit, so visitors treat this node like a comment.
    /// </summary>
    protected internal override object __n8434553e4cedd6c23429b2a2(NodeVisitor visitor)
    {
        return visitor.VisitComment(this);
    }
}
