/*
 * Renderer contract: hands out its canvas, or renders with a scope, a session, a float and a
 * CancellationToken.
 */
using System.Threading;

internal interface IAsyncRenderer
{
    //
    // Instance methods
    //
    RenderCanvas GetCanvas();

    IResolvedType RenderAsync(IResourceScope p0, IDocumentSession2 p1, float p2, CancellationToken p3);
}
