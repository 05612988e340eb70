/// <summary>
/// Visitor contract with one Visit method for a single node type.
/// </summary>
internal interface IVisitor
{
    void Visit(gpc node);
}
