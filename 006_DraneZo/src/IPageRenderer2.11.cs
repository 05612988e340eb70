/*
 * Restricted-access renderer contract that creates an IRenderContext4 session and, through
 * RenderAsync, takes a scope, graphics, a float scale and a CancellationToken and returns an
 * IDisposableHandle.
 */
using System.Threading;

[JsAccess(JsExposureKind.Restricted)]
internal interface IPageRenderer2
{
    IRenderContext4 CreateSession();

    IDisposableHandle RenderAsync(
        IContentScope2 scope, IGraphicsContext5 graphics, float scale, CancellationToken cancellationToken);
}
