/*
 * Disposable raster canvas that reports its size, resolution, frame, palette and format. It
 * supports clearing, drawing and filling, and exports to a blob. The two ToBlob flags choose
 * compression and whether alpha is kept.
 */
using System;
using System.Drawing;

internal interface IImageCanvas : IDisposable
{
    int GetHeight();

    int GetWidth();

    float GetHorizontalResolution();

    float GetVerticalResolution();

    vsy GetFrame();

    Color[] GetPalette();

    ebv GetFormat();

    void Clear(Color color);

    void DrawImage(Rectangle destination, Rectangle source, IImageCanvas image);

    void Fill(Rectangle area, IUsageHandle handle);

    void Draw(bab item);

    IBinaryBlob ToBlob(bool compress, bool keepAlpha);
}
