/// <summary>
/// Annotation contract exposing a content model, a rectangle and an appearance, on top of the node
/// roles it inherits.
/// </summary>
internal interface IAnnotationRecord : INodeContainer, IPdfElement, IDrawableNode
{
    IContentModel GetContentModel();

    IScopeNode GetRect();

    elp GetAppearance();
}
