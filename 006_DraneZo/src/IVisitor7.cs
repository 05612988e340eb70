/// <summary>
/// Visitor with five Visit overloads for ExpressionList, ScopeTable, NamedReference3,
/// CompositeExpression and Block nodes.
/// </summary>
internal interface IVisitor7 {
    void Visit(ExpressionList node);
    void Visit(ScopeTable node);
    void Visit(NamedReference3 node);
    void Visit(CompositeExpression node);
    void Visit(Block node);
}
