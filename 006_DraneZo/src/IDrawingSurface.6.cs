/*
 * A disposable raster surface that reports its column and row counts, float offsets, palette,
 * colour array and clip region. It can be cleared to a colour, take a source rectangle of another
 * surface drawn into a destination rectangle, draw a shape within bounds and apply an effect.
 * GetEncryptionInfo takes readable and writable flags.
 */
using System;
using System.Drawing;

internal interface IDrawingSurface : IDisposable
{
    int GetColumnCount();
    int GetRowCount();
    float GetOffsetX();
    float GetOffsetY();
    CipherInfo GetPalette();
    Color[] GetColors();
    PageHandle GetClipRegion();
    void Clear(Color color);
    void DrawImage(Rectangle destination, Rectangle source, IDrawingSurface image);
    void DrawShape(Rectangle bounds, ITypedResource shape);
    void ApplyEffect(SurfaceEffect effect);
    IEncryptionInfo GetEncryptionInfo(bool readable, bool writable);
}
