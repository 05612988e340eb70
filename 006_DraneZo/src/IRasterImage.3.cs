/*
 * Describes a disposable raster image with a scale, width and height, a load state, a Bitmap and a
 * next LayerRef.
 */
using System;
using System.Drawing;

internal interface IRasterImage : IDisposable
{
    double GetScale();
    void SetScale(double scale);
    int GetWidth();
    int GetHeight();
    bool IsLoaded();
    Bitmap GetBitmap();
    LayerRef GetNext();
}
