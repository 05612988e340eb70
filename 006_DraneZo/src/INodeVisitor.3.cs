/// <summary>
/// Visitor with eleven Visit overloads; the one called depends on the argument's compile-time type.
/// </summary>
internal interface INodeVisitor {
    void Visit(tow node);
    void Visit(gla node);
    void Visit(vi node);
    void Visit(hzw node);
    void Visit(rxm node);
    void Visit(sd node);
    void Visit(ipg node);
    void Visit(vfa node);
    void Visit(unl node);
    void Visit(mrq node);
    void Visit(xrm node);
}
