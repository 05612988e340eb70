/*
 * Disposable image source with an adjustable double scale, an int pixel size, an alpha check,
 * conversion to a Bitmap and palette access.
 */
using System;
using System.Drawing;

internal interface IImageSource2 : IDisposable
{
    double GetScale();

    void SetScale(double scale);

    int GetWidth();

    int GetHeight();

    bool HasAlpha();

    Bitmap ToBitmap();

    IImageProcessor GetPalette();
}
