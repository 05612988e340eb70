/*
 * Disposable raster surface with opacity, width and height, a dirty flag, a System.Drawing Bitmap
 * getter and an image processor.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
internal interface IRasterSurface : IDisposable
{
    double GetOpacity();
    void SetOpacity(double opacity);
    int GetWidth();
    int GetHeight();
    bool IsDirty();
    Bitmap GetBitmap();
    IImageProcessor GetProcessor();
}
