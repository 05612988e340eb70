/// <summary>
/// Visitor with two entry points, Visit and VisitWith, each taking a node of a different type.
/// </summary>
internal interface IVisitor7
{
    void Visit(lzs node);
    void VisitWith(wn node);
}
