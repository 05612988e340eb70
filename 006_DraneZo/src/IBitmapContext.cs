/*
 * Disposable bitmap contract that exposes size, resolution, palette, colors and pixel format, and
 * offers clearing, bitmap copying and painting into rectangles.
 */
using System;
using System.Drawing;

internal interface IBitmapContext : IDisposable
{
    int GetWidth();
    int GetHeight();
    float GetResolutionX();
    float GetResolutionY();
    HeaderInfo2 GetPalette();
    Color[] GetColors();
    ImageFormat3 GetPixelFormat();
    void Clear(Color color);
    void DrawBitmap(Rectangle destination, Rectangle source, IBitmapContext bitmap);
    void DrawImage(Rectangle destination, IPaint paint);
    void SetPalette(ImageOrientation orientation);
    /// <summary>
    /// Lock takes separate read-only and write-only flags and returns an IBufferSource.
    /// </summary>
    IBufferSource Lock(bool readOnly, bool writeOnly);
}
