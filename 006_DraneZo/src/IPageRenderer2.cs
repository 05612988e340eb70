/*
 * Renders SVG elements through a resource session with a cancellation token, into trimmed bounds
 * or onto a canvas.
 */
using System.Threading;

internal interface IPageRenderer2
{
    void Render(IResourceSession session, CancellationToken cancellationToken, TrimmedBounds bounds, SvgElement[] elements);
    void Render(IResourceSession session, CancellationToken cancellationToken, Canvas canvas, SvgElement[] elements);
}
