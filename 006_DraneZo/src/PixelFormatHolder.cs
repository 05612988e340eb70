/*
 * Holds an unchangeable pixel format that is limited to 32bpp ARGB or 24bpp RGB.
 */
using System;
using System.Drawing.Imaging;

internal sealed class PixelFormatHolder : AlignmentBase
{
    private readonly PixelFormat format;

    public PixelFormatHolder(PixelFormat format)
    {
        // Any other format, including indexed or 16-bit ones, throws ArgumentException, so no
        // instance exists with another format.
        if (format == PixelFormat.Format32bppArgb || format == PixelFormat.Format24bppRgb)
        {
            this.format = format;
            return;
        }

        throw new ArgumentException(StringDecoder2.GetString(1581179599));
    }

    public PixelFormat GetFormat()
    {
        return this.format;
    }
}
