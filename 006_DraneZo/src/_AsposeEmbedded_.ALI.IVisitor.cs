/// <summary>
/// Visitor with one Visit overload each for text, image, shape, link and table nodes.
/// </summary>
internal interface IVisitor
{
    void Visit(ITextNode node);
    void Visit(IImageNode node);
    void Visit(IShapeNode node);
    void Visit(ILinkNode node);
    void Visit(ITableNode node);
}
