/// <summary>
/// Visitor callback that takes a VisitedNode.
/// </summary>
internal interface IVisitor6
{
    void Visit(VisitedNode node);
}
