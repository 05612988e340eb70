/*
 * COM-visible, disposable image surface that gives raw bytes, a settable float resolution,
 * RectangleF bounds and a Color array.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

#pragma warning disable
// ReSharper disable All
[System.Runtime.InteropServices.ComVisible(true)]
[ComPolicy(CompatibilityMode.Extended)]
internal interface IImageSurface: IFrameView, ITypedResource, System.IDisposable
{
    byte[] GetData();
    float GetResolution();
    void SetResolution(float value);
    System.Drawing.RectangleF GetBounds();
    System.Drawing.Color[] GetColors();
}
