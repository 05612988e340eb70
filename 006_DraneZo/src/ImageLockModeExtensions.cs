/*
 * Converts between PixelLockMode and ImageLockMode by plain casts, so values map by their
 * underlying numbers.
 */
using System.Drawing.Imaging;

internal static class ImageLockModeExtensions
{
    internal static ImageLockMode ToLockMode(this PixelLockMode n)
    {
        return (ImageLockMode)n;
    }

    internal static PixelLockMode ToDcf(this ImageLockMode n)
    {
        return (PixelLockMode) n;
    }
}
