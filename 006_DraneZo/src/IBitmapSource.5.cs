/*
 * A disposable bitmap provider exposing a settable zoom, pixel width and height, whether alpha is
 * present, the Bitmap itself and an IEngine format.
 */
using System;
using System.Drawing;

internal interface IBitmapSource : IDisposable
{
    double GetZoom();
    void SetZoom(double zoom);
    int GetWidth();
    int GetHeight();
    bool HasAlpha();
    Bitmap GetBitmap();
    IEngine GetFormat();
}
