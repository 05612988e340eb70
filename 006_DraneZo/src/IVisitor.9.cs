/// <summary>
/// Visitor with one Visit overload per document node type, each returning object. The overload is
/// chosen by the argument's static type, so a base-typed node must dispatch to the right overload
/// itself.
/// </summary>
internal interface IVisitor
{
    object Visit(DocumentNode node);
    object Visit(CommandNode node);
    object Visit(BlockNode node);
    object Visit(HeaderNode node);
    object Visit(SpacerNode node);
    object Visit(LinkNode node);
    object Visit(TextNode node);
    object Visit(TableNode node);
    object Visit(RowNode node);
    object Visit(ImageNode node);
    object Visit(FooterNode node);
    object Visit(FieldNode node);
    object Visit(StringNode node);
}
