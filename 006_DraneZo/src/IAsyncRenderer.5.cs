/*
 * Reports render state and starts a render given a scope, target, scale and cancellation token.
 */
using System.Threading;

[ComponentFlags(SpecLevel.Level2)]
internal interface IAsyncRenderer
{
    mvd GetRenderState();

    IResourceType RenderAsync(IResourceScope scope, IRenderTarget target, float scale, CancellationToken cancellationToken);
}
