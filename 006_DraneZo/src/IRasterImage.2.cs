/*
 * A disposable raster image with size, resolution, pixel layout and palette that can set a
 * transparent color, copy regions, apply filters and encode to a binary payload.
 */
using System;
using System.Drawing;

internal interface IRasterImage : IDisposable
{
    int GetWidth();

    int GetHeight();

    float GetHorizontalResolution();

    float GetVerticalResolution();

    PixelLayout GetPixelLayout();

    Color[] GetPalette();

    ImageData GetImageData();

    void SetTransparentColor(Color color);

    /// <summary>
    /// CopyRegion takes a source rectangle, a destination rectangle and a target image, while
    /// CopyTo takes only a source rectangle and a destination point.
    /// </summary>
    void CopyRegion(System.Drawing.Rectangle source, System.Drawing.Rectangle destination, IRasterImage target);

    void CopyTo(System.Drawing.Rectangle source, Point2 location);

    void ApplyFilter(ImageFilter filter);

    IBinaryPayload2 Encode(bool compress, bool keepAlpha);
}
