/*
 * Gives a gmk surface and renders using a decoder, renderer, scale and cancellation token.
 */
using System.Threading;

internal interface IPageRenderer
{
  gmk GetSurface();
  ITypedResource RenderAsync(IStreamDecoder decoder, IPageRenderer3 renderer, float scale, CancellationToken cancellationToken);
}
