/*
 * Renders SVG nodes from a stream source with a cancellation token; the overloads differ only in
 * taking RenderOptions or an IRenderContext.
 */
using System.Threading;

internal interface IRenderer {
    void Render(IStreamSource3 source, CancellationToken cancellationToken, RenderOptions options, SvgNode[] nodes);
    void Render(IStreamSource3 source, CancellationToken cancellationToken, IRenderContext context, SvgNode[] nodes);
}
