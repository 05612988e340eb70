/// <summary>
/// Visitor with one Visit overload for each of nine node types.
/// </summary>
internal interface IVisitor6
{
    void Visit(ixy p0);
    void Visit(sfk p0);
    void Visit(oks p0);
    void Visit(qse p0);
    void Visit(ooe p0);
    void Visit(mom p0);
    void Visit(kbn p0);
    void Visit(oxc p0);
    void Visit(zji p0);
}
