using System;
using System.Drawing;

/// <summary>
/// Width and height are pixel counts and resolutions are pixels per inch, so a 300-pixel width at
/// 150 ppi spans 2 inches.
/// </summary>
internal interface IRasterImage : IDisposable
{
    /// <summary>
    /// Gets the width, in pixels, of this image.
    /// </summary>
    /// <value>The width, in pixels, of this image.</value>
    int GetWidth();

    /// <summary>
    /// Gets the height, in pixels, of this image.
    /// </summary>
    /// <value>The height, in pixels, of this image.</value>
    int GetHeight();

    /// <summary>
    /// Gets the horizontal resolution, in pixels per inch, of this image.
    /// </summary>
    /// <value>The horizontal resolution, in pixels per inch, of this image.</value>
    float GetHorizontalResolution();

    /// <summary>
    /// Gets the vertical resolution, in pixels per inch, of this image.
    /// </summary>
    /// <value>The vertical resolution, in pixels per inch, of this image.</value>
    float GetVerticalResolution();

    /// <summary>
    /// Gets the pixel format for this image.
    /// </summary>
    /// <value>The pixel format for this image.</value>
    PixelFormatInfo GetPixelFormat();

    /// <summary>
    /// Gets the color palette used for this image.
    /// </summary>
    /// <value>The color palette used for this image.</value>
    Color[] GetPalette();

    ImageMetadata GetMetadata();

    void SetBackground(Color color);

    /// <summary>
    /// Draws the specified portion of the specified Image at the specified location.
    /// </summary>
    /// <param name="destRect">Rectangle structure that specifies the location of the drawn image.</param>
    /// <param name="srcRect">Rectangle structure that specifies the portion of the specified Image
    /// object to draw.</param>
    /// <param name="source">The image to draw from.</param>
    void CopyRegion(Rectangle destRect, Rectangle srcRect, IRasterImage source);

    void WriteRegion(Rectangle region, IColorBase color);

    void ApplyFilter(ImageFilter filter);

    /// <summary>
    /// Returns IBinaryBlock rather than IRasterImage, so callers cannot assume the copy is usable
    /// as an image of this type.
    /// </summary>
    IBinaryBlock Clone(bool copyPixels, bool copyPalette);
}
