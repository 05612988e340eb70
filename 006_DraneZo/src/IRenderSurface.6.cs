/*
 * Disposable, script-visible surface that is also a buffer holder, matrix holder and usage handle,
 * with settable RectangleF bounds and float scale.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;

[ComVisible(true)]
[ExtensionKind(ElementKind.Script)]
internal interface IRenderSurface : IBufferHolder, IMatrixHolder, IUsageHandle, IDisposable
{
    RectangleF GetBounds();
    void SetBounds(RectangleF bounds);
    float GetScale();
    void SetScale(float scale);
}
