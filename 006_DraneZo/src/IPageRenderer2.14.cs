/*
 * Disposable renderer contract exposing its element, spec, block, palette, format, range, start
 * and end points, several bounding rectangles, ready and busy states, and a copy method.
 */
using System;
using System.Threading;

[ElementKindAttribute(ApiLevel.Hidden)]
internal interface IPageRenderer2 : IResourceScope2, System.IDisposable, klk
{
    IPageRenderer2 CreateCopy();
    ElementSpec GetSpec();
    bcq GetBlock();
    DomElement GetElement();
    ComputedStyle GetPalette();
    bool IsReady();
    void SetReady(bool ready);
    IGraphicsContext GetFormat();
    peh GetStartPoint();
    peh GetEndPoint();
    IGraphicsContext3 GetRange();
    System.Drawing.RectangleF GetBoundsFor(bool includeStroke);
    System.Drawing.RectangleF GetClipBounds();
    System.Drawing.RectangleF GetDrawBounds();
    /// <summary>
    /// Every implementation must assign the data and info out parameters on each normal return,
    /// whatever bool it reports; the CancellationToken carries cancellation requests.
    /// </summary>
    bool TryRender(DocumentContext context, zfx options, out byte[] data, out xmb info, System.Threading.CancellationToken cancellationToken);
    bool HasPending();
    void SetBusy(bool busy);
}
