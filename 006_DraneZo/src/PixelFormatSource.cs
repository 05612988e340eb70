using System;
using System.Drawing.Imaging;

/// <summary>
/// Accepts only 32bpp ARGB or 24bpp RGB formats.
/// </summary>
internal sealed class PixelFormatSource : FloatBoxBase
{

    private readonly PixelFormat pixelFormat;

    /// <summary>
    /// Initializes a new instance with the given pixel format.
    /// </summary>
    /// <param name="fmt">The System.Drawing.Imaging.PixelFormat to store the RGB data in.</param>
    public PixelFormatSource(PixelFormat fmt)
    {
        // Any other format throws ArgumentException, so GetPixelFormat always returns one of these
        // two.
        if (fmt == PixelFormat.Format32bppArgb || fmt == PixelFormat.Format24bppRgb)
        {
            pixelFormat = fmt;
        }
        else
        {
            throw new ArgumentException(StringTable5.Lookup(-844159521));
        }
    }

    /// <summary>
    /// Gets the pixel format.
    /// </summary>
    public PixelFormat GetPixelFormat()
    {
        return pixelFormat;
    }

}
