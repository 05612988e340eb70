/*
 * Disposable, COM-visible image data with raw bytes, a settable scale, float bounds and a color
 * palette.
 */
using System.Drawing;
using System.Runtime.InteropServices;
using System;
[ComVisible(true)]
[ExtensionKind((ElementKind)3)]
internal interface IImageData : IMatrixHolder, IUsageHandle, IDisposable {
    byte[] GetBytes();
    float GetScale();
    void SetScale(float value);
    RectangleF GetBounds();
    Color[] GetPalette();
}
