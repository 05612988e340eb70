/*
 * Exposes a renderer and renders a stream source with a context at a given scale, taking a
 * cancellation token.
 */
using System.Threading;

internal interface IAsyncRenderer
{
	vtq GetRenderer();

	IResourceHandle Render(IStreamSource3 source, IRenderContext context, float scale, CancellationToken cancellationToken);
}
