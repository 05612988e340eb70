/*
 * Renders qpz codes onto a yil target with graphics settings and accepts a cancellation token.
 */
using System.Threading;

internal interface IRenderer
{
    void Render(yil target, qpz[] codesArray, IGraphicsContext settings, CancellationToken token);
}
