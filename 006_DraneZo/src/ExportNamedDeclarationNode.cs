/// <summary>
/// Represents an export named declaration node holding a declaration, a list of export specifiers,
/// a scope identifier and a list of parameter nodes. All four are set once in the constructor,
/// since the setters are private. Evaluate passes the four children to the enumerator in that
/// order, and AcceptVisitor dispatches to the visitor's matching method.
/// </summary>
internal sealed class ExportNamedDeclarationNode : Statement
{
    private readonly NodeList<ExportSpecifier> items;
    private readonly NodeList<ParameterNode> refs;

    private DeclarationNode3 declaration;
    private IdentifierNode scope;

    public ExportNamedDeclarationNode(DeclarationNode3 declaration, NodeList<ExportSpecifier> items, IdentifierNode scope, NodeList<ParameterNode> refs)
        : base(NodeKind2.ExportNamedDeclaration)
    {
        SetDeclaration(declaration);
        this.items = items;
        SetScope(scope);
        this.refs = refs;
    }

    internal DeclarationNode3 GetDeclaration()
    {
        return declaration;
    }

    private void SetDeclaration(DeclarationNode3 value)
    {
        declaration = value;
    }

    internal NodeList<ExportSpecifier> GetItems()
    {
        return items;
    }

    internal IdentifierNode GetScope()
    {
        return scope;
    }

    private void SetScope(IdentifierNode value)
    {
        scope = value;
    }

    internal NodeList<ParameterNode> GetRefs()
    {
        return refs;
    }

    private static ExportNamedDeclarationNode Create(DeclarationNode3 declaration, NodeList<ExportSpecifier> items, IdentifierNode scope, NodeList<ParameterNode> refs)
    {
        return new ExportNamedDeclarationNode(declaration, items, scope, refs);
    }

    internal override Expression4 Evaluate(ref NodeSequence.NodeEnumerator enumerator)
    {
        return enumerator.TakeFourSources<ExportSpecifier, ParameterNode>(GetDeclaration(), GetItems(), GetScope(), GetRefs());
    }

    protected internal override object AcceptVisitor(IVisitor2 visitor)
    {
        return visitor.VisitExportNamedDeclaration(this);
    }

    public ExportNamedDeclarationNode Update(DeclarationNode3 declaration, NodeList<ExportSpecifier> items, IdentifierNode scope, NodeList<ParameterNode> refs)
    {
        // Single nodes are compared with == and lists through IsSame. When all four match, the
        // existing node is returned unchanged; otherwise Create builds a fresh one, so callers can
        // compare the result with the original to detect a change.
        if (declaration == GetDeclaration() && items.IsSame(GetItems()) && scope == GetScope() && refs.IsSame(GetRefs()))
        {
            return this;
        }
        return Create(declaration, items, scope, refs);
    }
}
