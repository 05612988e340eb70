/*
 * Runs a job over an ffa, aui items and a graphics context, with a CancellationToken for
 * cooperative cancellation.
 */
using System.Threading;
interface IRenderJob
{
    void Run(ffa p0, aui[] p1, IGraphicsContext3 p2, global::System.Threading.CancellationToken p3);
}
