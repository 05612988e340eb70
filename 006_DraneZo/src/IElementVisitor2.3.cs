/// <summary>
/// A visitor with one Visit overload per element type, chosen at compile time by the argument's
/// type.
/// </summary>
internal interface IElementVisitor2 {
    void Visit(aavd element);
    void Visit(zdc element);
    void Visit(stu element);
    void Visit(Scope2 element);
    void Visit(qud element);
}
