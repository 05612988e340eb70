/// <summary>
/// Builds document nodes from specs. Element, attribute and comment specs all yield NodeBase, while
/// sections, text, content and groups each have their own result type, and the root is created
/// without arguments.
/// </summary>
internal interface IObjectFactory
{
    NodeBase CreateNode(ElementSpec p0);
    NodeBase CreateNode(AttributeSpec p0);
    NodeBase CreateNode(CommentSpec p0);
    IDocumentPart CreateSection(SectionSpec p0);
    TextNode CreateText(TextSpec p0);
    ContentNode CreateContent(ContentNodeBase p0);
    GroupNode CreateGroup(GroupSpec p0);
    RootNode CreateRoot();
}
