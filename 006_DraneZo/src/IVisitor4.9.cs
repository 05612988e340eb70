/// <summary>
/// Visitor with a Visit overload for each of seven node types.
/// </summary>
internal interface IVisitor4
{
    void Visit(tmg p0);
    void Visit(zuf p0);
    void Visit(jhj p0);
    void Visit(xfz p0);
    void Visit(zkv p0);
    void Visit(nre p0);
    void Visit(vgz p0);
}
