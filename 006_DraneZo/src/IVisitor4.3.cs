/// <summary>
/// Visitor with one Visit overload per node type, each of which also receives an IVisitor to pass
/// along.
/// </summary>
internal interface IVisitor4
{
    void Visit(qig p0, IVisitor p1);
    void Visit(qux p0, IVisitor p1);
    void Visit(aalc p0, IVisitor p1);
    void Visit(ete p0, IVisitor p1);
    void Visit(vww p0, IVisitor p1);
    void Visit(bmj p0, IVisitor p1);
}
