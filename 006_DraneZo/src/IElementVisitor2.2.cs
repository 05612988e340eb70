/// <summary>
/// Visitor with nine Visit overloads, one per element type; the overload that runs is chosen from
/// the argument's compile-time type.
/// </summary>
internal interface IElementVisitor2
{
    void Visit(wcf element);
    void Visit(umu element);
    void Visit(ejg element);
    void Visit(muy element);
    void Visit(xmx element);
    void Visit(vdg element);
    void Visit(igt element);
    void Visit(nfi element);
    void Visit(yzj element);
}
