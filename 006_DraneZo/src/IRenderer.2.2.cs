/*
 * BeginRender returns an IDisposable, the same type Render takes as its context, alongside a
 * session, cancellation token and state array.
 */
using System.Threading;

internal interface IRenderer {
    System.IDisposable BeginRender();
    void Render(System.IDisposable context, IGraphicsSession session, CancellationToken cancellationToken, GraphicsStateValue[] states);
    void Render(System.IDisposable context, IGraphicsSession session, CancellationToken cancellationToken, CodeEntry[] codes, GraphicsStateValue[] states);
}
