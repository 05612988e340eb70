/*
 * Disposable frame with opacity, rows, columns, visibility, a thumbnail Bitmap and an IImageData
 * palette.
 */
using System;
using System.Drawing;

internal interface IImageFrame : IDisposable
{
    double GetOpacity();
    void SetOpacity(double p0);
    int GetRows();
    int GetColumns();
    bool IsVisible();
    Bitmap GetThumbnail();
    IImageData GetPalette();
}
