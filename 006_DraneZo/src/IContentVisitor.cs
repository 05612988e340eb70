/// <summary>
/// Declares one Visit overload per content node type, and the compiler picks the overload from the
/// argument's static type.
/// </summary>
internal interface IContentVisitor
{
    void Visit(TextNode node);
    void Visit(ImageNode node);
    void Visit(PathNode node);
    void Visit(FormNode node);
    void Visit(ShadingNode node);
    void Visit(MarkedNode node);
    void Visit(InlineImageNode node);
    void Visit(ClipNode node);
    void Visit(GroupNode node);
}
