/// <summary>
/// Visitor with one Visit overload for each of five shape types.
/// </summary>
internal interface IShapeVisitor {
    void Visit(anf shape);
    void Visit(ncz shape);
    void Visit(iyp shape);
    void Visit(mgz shape);
    void Visit(kgz shape);
}
