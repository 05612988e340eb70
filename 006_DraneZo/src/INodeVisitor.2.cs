/// <summary>
/// There is one Visit overload per node type; adding a node type means adding an overload here and
/// to every implementer.
/// </summary>
internal interface INodeVisitor
{
    void Visit(mgz node);

    void Visit(gft node);

    void Visit(rjn node);

    void Visit(ycb node);

    void Visit(nqd node);

    void Visit(dnp node);

    void Visit(jwp node);

    void Visit(mik node);

    void Visit(jlq node);
}
