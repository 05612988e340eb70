/*
 * Renders a request and an item array onto a graphics surface; the work can be cancelled through a
 * CancellationToken.
 */
using System.Threading;

internal interface IRenderQueue
{
    void Render(red request, ovf[] items, IGraphicsSurface surface, CancellationToken cancellationToken);
}
