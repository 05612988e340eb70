/*
 * Disposable, cloneable page contract that exposes its contents, graphics state, borders, header
 * and footer nodes, selection and several bounding rectangles. TryExport takes security settings,
 * a page box and a cancellation token, and returns through out parameters both bytes and a
 * PageHandle. Its bool result tells whether the export succeeded. HasChanges and SetModified read
 * and set the page's modified state.
 */
using System;
using System.Drawing;
using System.Threading;

internal interface IPageSource : ISessionHandle, IDisposable, FontResource
{
    IPageSource Clone();

    NodeFilter GetFilter();

    IComputedStyleProvider GetContents();

    ElementRef GetPageInfo();

    ICssStyleDeclaration GetGraphicsState();

    bool IsEmpty();

    void SetAutoFit(bool autoFit);

    IDrawingState GetBorders();

    BoxValue GetHeaderNode();

    BoxValue GetFooterNode();

    IImageBuilder GetSelection();

    RectangleF GetBounds(bool includeMargins);

    RectangleF GetBoundingBox();

    RectangleF GetClipBounds();

    bool TryExport(SecuritySettings security, PageBox pageBox, out byte[] data, out PageHandle handle, CancellationToken cancellationToken);

    bool HasChanges();

    void SetModified(bool modified);
}
