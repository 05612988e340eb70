/// <summary>
/// Visitor with one Visit overload per element type; the argument's static type decides at compile
/// time which overload runs.
/// </summary>
internal interface IElementVisitor2
{
    void Visit(ParagraphStyle element);
    void Visit(IElementB element);
    void Visit(IElementC element);
    void Visit(IElementD element);
    void Visit(IElementE element);
    void Visit(IElementF element);
    void Visit(IElementG element);
    void Visit(IElementH element);
    void Visit(IElementI element);
}
