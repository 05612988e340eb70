/// <summary>
/// Visitor with Visit overloads for four item types: dqg, pil, xaa and csd.
/// </summary>
internal interface IRenderVisitor
{
    void Visit(dqg item);
    void Visit(pil item);
    void Visit(xaa item);
    void Visit(csd item);
}
