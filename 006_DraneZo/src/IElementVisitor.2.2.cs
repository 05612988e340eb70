/// <summary>
/// Visitor with seven Visit overloads, one for each element kind: root, container, header, group,
/// anchor, unknown and break.
/// </summary>
internal interface IElementVisitor
{
    void Visit(RootElement element);
    void Visit(ContainerElement element);
    void Visit(HeaderElement element);
    void Visit(GroupElement element);
    void Visit(AnchorElement element);
    void Visit(UnknownElement element);
    void Visit(BreakElement element);
}
