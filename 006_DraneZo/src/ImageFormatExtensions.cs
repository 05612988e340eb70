/*
 * Converts between System.Drawing ImageFormat values and the BitmapFormat enum for the seven
 * formats both sides share. The two methods mirror each other, so a supported format survives a
 * round trip unchanged.
 */
using System;
using System.Drawing.Imaging;

/// <summary>
/// Class ImageFormatExtensions.
/// </summary>
internal static class ImageFormatExtensions
{
    /// <summary>
    /// Converts the image format to the bitmap format.
    /// </summary>
    /// <param name="format">The format.</param>
    /// <returns>The bitmap format.</returns>
    /// <exception cref="System.Exception"></exception>
    internal static BitmapFormat ToImageKind(this ImageFormat format)
    {
        // ImageFormat.Equals compares the format GUIDs, so the checks work for any ImageFormat
        // instance carrying one of these GUIDs, not only the static properties.
        if (format.Equals(ImageFormat.Bmp))
        {
            return BitmapFormat.Bmp;
        }

        if (format.Equals(ImageFormat.Jpeg))
        {
            return BitmapFormat.Jpeg;
        }

        if (format.Equals(ImageFormat.Png))
        {
            return BitmapFormat.Png;
        }

        if (format.Equals(ImageFormat.Gif))
        {
            return BitmapFormat.Gif;
        }

        if (format.Equals(ImageFormat.Tiff))
        {
            return BitmapFormat.Tiff;
        }

        if (format.Equals(ImageFormat.Emf))
        {
            return BitmapFormat.Emf;
        }

        if (format.Equals(ImageFormat.Wmf))
        {
            return BitmapFormat.Wmf;
        }

        // Any other GDI+ format, such as Icon or Exif, ends here with an exception whose message
        // is the format's text plus a decoded suffix.
        throw new Exception(format.ToString() + StringDecoder2.GetString(1580219381));
    }

    /// <summary>
    /// Converts the bitmap format to the image format.
    /// </summary>
    /// <param name="format">The format.</param>
    /// <returns>System.Drawing.Imaging.ImageFormat.</returns>
    /// <exception cref="System.Exception"></exception>
    internal static ImageFormat ToImageFormat(this BitmapFormat format)
    {
        switch (format)
        {
            case BitmapFormat.Bmp:
                return ImageFormat.Bmp;
            case BitmapFormat.Jpeg:
                return ImageFormat.Jpeg;
            case BitmapFormat.Png:
                return ImageFormat.Png;
            case BitmapFormat.Gif:
                return ImageFormat.Gif;
            case BitmapFormat.Tiff:
                return ImageFormat.Tiff;
            case BitmapFormat.Emf:
                return ImageFormat.Emf;
            case BitmapFormat.Wmf:
                return ImageFormat.Wmf;
        }

        // Reached for a value outside the seven listed members, for example an integer cast to
        // BitmapFormat.
        throw new Exception(format.ToString() + StringDecoder2.GetString(1580219381));
    }
}
