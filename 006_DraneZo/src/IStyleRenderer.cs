/*
 * Exposes style info and renders at a given scale with a cancellation token.
 */
using System.Threading;

internal interface IStyleRenderer
{
    StyleInfo GetStyle();

    ITypedResource RenderAsync(IRenderSession2 session, NodeContext context, float scale, CancellationToken cancellationToken);
}
