/*
 * Holds a disposable bitmap canvas with an adjustable scale, a pixel size, a dirty flag and a
 * renderer.
 */
using System;
using System.Drawing;

internal interface IScaleCanvas : IDisposable
{
    double GetScale();

    void SetScale(double scale);

    int GetWidth();

    int GetHeight();

    bool IsDirty();

    Bitmap GetBitmap();

    IBitmapBuffer GetRenderer();
}
