/// <summary>
/// Visitor with one Visit overload per visitable node kind, five in all.
/// </summary>
internal interface IVisitor
{
    void Visit(IVisitable node);

    void Visit(IVisitableA node);

    void Visit(IVisitableB node);

    void Visit(IVisitableC node);

    void Visit(IVisitableD node);
}
