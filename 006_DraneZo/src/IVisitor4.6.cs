/// <summary>
/// Visitor over script syntax nodes, with one void Visit overload per node type from program to
/// class; since nothing is returned, any result must be kept in the visitor's own state.
/// </summary>
internal interface IVisitor4
{
    void Visit(ScriptProgram node);
    void Visit(ScriptFunction node);
    void Visit(ScriptBlock node);
    void Visit(ScriptExpression node);
    void Visit(ScriptStatement node);
    void Visit(ScriptIdentifier node);
    void Visit(ScriptLiteral node);
    void Visit(ScriptProperty node);
    void Visit(ScriptCall node);
    void Visit(ScriptMember node);
    void Visit(ScriptClass node);
}
