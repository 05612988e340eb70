/*
 * Converts between System.Drawing.Imaging.ImageFormat values and the ImageFormat2 enum in both
 * directions for seven formats: Bmp, Jpeg, Png, Gif, Tiff, Emf and Wmf. Any other value throws a
 * plain Exception whose message is the input's text followed by a resource string.
 */
using System;
using System.Drawing.Imaging;

internal static class ImageFormatExtensions
{
    /// <summary>
    /// Uses Equals rather than reference comparison; ImageFormat equality goes by its Guid, so a
    /// separately built ImageFormat with Png's Guid still maps to Png.
    /// </summary>
    internal static ImageFormat2 ToImageKind(this ImageFormat format)
    {
        if (format.Equals(ImageFormat.Bmp))
        {
            return ImageFormat2.Bmp;
        }

        if (format.Equals(ImageFormat.Jpeg))
        {
            return ImageFormat2.Jpeg;
        }

        if (format.Equals(ImageFormat.Png))
        {
            return ImageFormat2.Png;
        }

        if (format.Equals(ImageFormat.Gif))
        {
            return ImageFormat2.Gif;
        }

        if (format.Equals(ImageFormat.Tiff))
        {
            return ImageFormat2.Tiff;
        }

        if (format.Equals(ImageFormat.Emf))
        {
            return ImageFormat2.Emf;
        }

        if (format.Equals(ImageFormat.Wmf))
        {
            return ImageFormat2.Wmf;
        }

        throw new Exception(format.ToString() + ResourceStrings.GetText(-924340386));
    }

    /// <summary>
    /// The default arm catches any ImageFormat2 member not listed and any integer cast to the enum.
    /// </summary>
    internal static ImageFormat ToImageFormat(this ImageFormat2 kind)
    {
        return kind switch
        {
            ImageFormat2.Bmp => ImageFormat.Bmp, 
            ImageFormat2.Jpeg => ImageFormat.Jpeg, 
            ImageFormat2.Png => ImageFormat.Png, 
            ImageFormat2.Gif => ImageFormat.Gif, 
            ImageFormat2.Tiff => ImageFormat.Tiff, 
            ImageFormat2.Emf => ImageFormat.Emf, 
            ImageFormat2.Wmf => ImageFormat.Wmf, 
            _ => throw new Exception(kind.ToString() + ResourceStrings.GetText(-924340386)), 
        };
    }
}
