/// <summary>
/// Visitor with one Visit overload for each node type: text, element and comment.
/// </summary>
internal interface IVisitor3
{
    void Visit(TextNode2 node);
    void Visit(ElementNode node);
    void Visit(CommentNode node);
}
