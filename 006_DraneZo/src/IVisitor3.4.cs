/// <summary>
/// Visitor callback that takes a VisitedElement.
/// </summary>
internal interface IVisitor3
{
    void Visit(VisitedElement element);
}
