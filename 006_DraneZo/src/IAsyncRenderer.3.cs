/*
 * Renders an array of ckz items from a Licensable2 source through an ITextRenderer2, and takes a
 * CancellationToken.
 */
using System.Threading;

internal interface IAsyncRenderer
{
	void Render(Licensable2 source, ckz[] items, ITextRenderer2 renderer, CancellationToken cancellationToken);
}
