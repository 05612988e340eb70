/// <summary>
/// Visitor with one Visit overload for each of seven node types.
/// </summary>
internal interface IVisitor3 {
    void Visit(iwc node);
    void Visit(kmm node);
    void Visit(pjn node);
    void Visit(myp node);
    void Visit(lse node);
    void Visit(mtu node);
    void Visit(jqh node);
}
