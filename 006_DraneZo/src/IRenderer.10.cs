/*
 * AcquireRenderer returns an IDisposable, which Render takes back as its first argument, so
 * callers acquire before rendering and own its disposal.
 */
using System;
using System.Threading;

internal interface IRenderer
{
    System.IDisposable AcquireRenderer();

    void Render(IDisposable renderer, IGraphicsSurface graphics, CancellationToken toInterrupt, DrawCommand[] commands);

    /// <summary>
    /// The same as the other overload, plus an array of ColorSpaceInput values passed ahead of the
    /// draw commands.
    /// </summary>
    void Render(IDisposable renderer, IGraphicsSurface graphics, CancellationToken toInterrupt, ColorSpaceInput[] renderPredicate, DrawCommand[] commands);
}
