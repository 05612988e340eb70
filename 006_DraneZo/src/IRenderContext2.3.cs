/*
 * Disposable rendering context that can be cloned and switched on or off. It exposes its canvas,
 * owner element, viewport, window style, render context, start and end points, and transform
 * state. It also reports its bounds with or without the clip, its clip bounds and its dirty
 * bounds, and it offers a cancellable try-render of a file that returns both bytes and image data.
 */
using System.Drawing;
using System.Threading;
using System;
internal interface IRenderContext2 : IResourceHolder2, IDisposable, jyn {
    IRenderContext2 Clone();
    Annotation3 GetCanvas();
    IWindowStyleProvider GetWindowStyle();
    HtmlElement GetOwnerElement();
    ICssStyleDeclaration GetViewport();
    bool IsEnabled();
    void SetEnabled(bool enabled);
    IRenderContext GetRenderContext();
    plb GetStartPoint();
    plb GetEndPoint();
    IGraphicsBuilder GetTransformState();
    RectangleF GetBounds(bool includeClip);
    RectangleF GetClipBounds();
    RectangleF GetDirtyBounds();
    bool TryRender(FileReference file, fff options, out byte[] data, out ImageData image, CancellationToken cancellationToken);
    bool IsDisposed();
    void SetDisposed(bool disposed);
}
