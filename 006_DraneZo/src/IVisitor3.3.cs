/// <summary>
/// Visitor with six Visit overloads, one for each item type, and each overload also receives a
/// handler.
/// </summary>
internal interface IVisitor3
{
    void Visit(nsd item, IVisitorHandler handler);
    void Visit(vgd item, IVisitorHandler handler);
    void Visit(yxx item, IVisitorHandler handler);
    void Visit(kqj item, IVisitorHandler handler);
    void Visit(xcd item, IVisitorHandler handler);
    void Visit(hla item, IVisitorHandler handler);
}
