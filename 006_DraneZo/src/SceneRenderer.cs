/*
 * Renders a document either within trimmed bounds, creating a new RenderState7 for each call, or
 * onto a supplied canvas; both paths pass the cancellation token and options straight to
 * ElementProcessor2.
 */
using System.Threading;

internal sealed class SceneRenderer : BuilderBase, IPageRenderer2
{
    public void Render(IResourceSession document, CancellationToken cancellationToken, TrimmedBounds bounds, params SvgElement[] options)
    {
        ElementProcessor2.ProcessElements(document, new RenderState7(), cancellationToken, bounds, options);
    }

    public void Render(IResourceSession document, CancellationToken cancellationToken, Canvas canvas, params SvgElement[] options)
    {
        ElementProcessor2.ProcessElementsWithContext(document, cancellationToken, canvas, options);
    }
}
