/// <summary>
/// Visitor contract with one Visit callback for nkp nodes.
/// </summary>
internal interface INodeVisitor
{
    void Visit(nkp node);
}
