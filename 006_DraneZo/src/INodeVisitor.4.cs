/// <summary>
/// Visitor with six Visit overloads, one per node type, each also given an IAttachable2 context and
/// returning nothing.
/// </summary>
internal interface INodeVisitor
{
    void Visit(fto node, IAttachable2 context);

    void Visit(aawo node, IAttachable2 context);

    void Visit(znu node, IAttachable2 context);

    void Visit(qxw node, IAttachable2 context);

    void Visit(stw node, IAttachable2 context);

    void Visit(eej node, IAttachable2 context);
}
