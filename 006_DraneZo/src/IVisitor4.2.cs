/// <summary>
/// Visitor applied to a VisitTarget.
/// </summary>
internal interface IVisitor4
{
    void Visit(VisitTarget target);
}
