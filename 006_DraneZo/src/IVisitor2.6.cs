/// <summary>
/// Visitor with six Visit overloads, one for each node type, and each also receives an ISerializer.
/// </summary>
internal interface IVisitor2
{
    void Visit(zpy node, ISerializer serializer);
    void Visit(bla node, ISerializer serializer);
    void Visit(yjs node, ISerializer serializer);
    void Visit(btg node, ISerializer serializer);
    void Visit(fpe node, ISerializer serializer);
    void Visit(djj node, ISerializer serializer);
}
