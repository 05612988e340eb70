/// <summary>
/// Visitor with one Visit overload for each of eleven node types, so that each node can call the
/// overload that matches its own type.
/// </summary>
internal interface IOperatorVisitor
{
    void Visit(ore node);
    void Visit(vaz node);
    void Visit(sxa node);
    void Visit(ljn node);
    void Visit(DocumentEndEvent node);
    void Visit(seb node);
    void Visit(joe node);
    void Visit(zkz node);
    void Visit(saz node);
    void Visit(quh node);
    void Visit(rig node);
}
