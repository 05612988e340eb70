/*
 * Renders element arrays into a stream session under a CancellationToken, starting either from
 * RenderOptions or from an existing render context.
 */
using System.Threading;

internal interface IRenderer3
{
    void Render(IStreamSession session, CancellationToken cancellationToken, RenderOptions options, Element3[] elements);
    void Render(IStreamSession session, CancellationToken cancellationToken, IRenderContext2 context, Element3[] elements);
}
