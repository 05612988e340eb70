/*
 * Disposable surface with an adjustable resolution, pixel width and height, a dirty flag, a
 * backing Bitmap and a pixel format source.
 */
using System;
using System.Drawing;

internal interface IDisplayContext : IDisposable
{
    double GetResolution();
    void SetResolution(double resolution);
    int GetWidth();
    int GetHeight();
    bool IsDirty();
    Bitmap GetBitmap();
    ISampleSource GetPixelFormat();
}
