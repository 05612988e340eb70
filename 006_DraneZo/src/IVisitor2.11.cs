/// <summary>
/// Visitor with one Visit overload for each of eleven node types, chosen by the static type of the
/// argument.
/// </summary>
internal interface IVisitor2
{
    void Visit(als p0);
    void Visit(cqr p0);
    void Visit(evi p0);
    void Visit(akz p0);
    void Visit(ili p0);
    void Visit(Element2 p0);
    void Visit(ear p0);
    void Visit(sjm p0);
    void Visit(ugu p0);
    void Visit(fcy p0);
    void Visit(wbe p0);
}
