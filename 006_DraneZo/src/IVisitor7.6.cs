/// <summary>
/// Visitor with one Visit overload for each of eleven node types, so the static type of the
/// argument picks which overload runs.
/// </summary>
internal interface IVisitor7
{
    void Visit(hko node);
    void Visit(tmq node);
    void Visit(iqm node);
    void Visit(sue node);
    void Visit(vzn node);
    void Visit(hhh node);
    void Visit(nnq node);
    void Visit(ceu node);
    void Visit(dff node);
    void Visit(lit node);
    void Visit(rvk node);
}
