/// <summary>
/// A visitor with one Visit overload for each of nine node types, VisitorNode1 to VisitorNode9,
/// chosen at compile time by the argument's static type.
/// </summary>
internal interface IVisitor2
{
    void Visit(VisitorNode1 node);
    void Visit(VisitorNode2 node);
    void Visit(VisitorNode3 node);
    void Visit(VisitorNode4 node);
    void Visit(VisitorNode5 node);
    void Visit(VisitorNode6 node);
    void Visit(VisitorNode7 node);
    void Visit(VisitorNode8 node);
    void Visit(VisitorNode9 node);
}
