/*
 * COM-visible interface adding rectangle bounds and a float zoom, each as a get/set pair, to four
 * inherited contracts including IDisposable.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
[ComVisible(true)]
[ApiVersion(ApiVersionKind.Internal)]
interface IBoundedElement
    : IRangeCollection,
        IGraphicsContext4,
        ITypedResource,
        IDisposable
{
    RectangleF GetBounds();
    void SetBounds(RectangleF p0);
    float GetZoom();
    void SetZoom(float p0);
}
