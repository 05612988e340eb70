/*
 * Disposable, duplicable document session exposing its document, styles, viewport, page size and
 * boxes, its open and busy flags, and an export operation.
 */
using System;

internal interface IDocumentSession3 : IResourceHandle, IDisposable, ryn
{
    IDocumentSession3 Duplicate();
    IXmlDocumentNode GetDocument();
    IComputedStyleProvider GetSettings();
    IElementNode GetStore();
    ICssStyleDeclaration GetCache();
    bool GetIsOpen();
    void SetIsOpen(bool value);
    IShapeSource GetCursor();
    pgc GetViewport();
    pgc GetPageSize();
    IImageGraphicsContext GetTheme();
    System.Drawing.RectangleF GetBox(bool flag);
    System.Drawing.RectangleF GetClipBox();
    System.Drawing.RectangleF GetDirtyBox();
    /// <summary>
    /// Reports success as a bool, returns the exported bytes and a result through out parameters,
    /// and accepts a cancellation token.
    /// </summary>
    bool TryExport(nrh format, amq options, out byte[] data, out mtn result, System.Threading.CancellationToken cancellationToken);
    bool GetIsBusy();
    void SetIsBusy(bool value);
}
