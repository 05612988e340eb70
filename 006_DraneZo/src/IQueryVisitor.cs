/// <summary>
/// Visitor with one Visit method that takes a query node.
/// </summary>
internal interface IQueryVisitor
{
    void Visit(IQueryNode node);
}
