/// <summary>
/// Renders a document node onto a canvas within a session context.
/// </summary>
internal abstract class Renderer : RendererBase
{
    public abstract void Render(ICanvas canvas, IDocumentNode5 node, SessionContext context);
}
