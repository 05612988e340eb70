/*
 * Turns image bytes into PNG, GIF or JPEG. Data already detected as PNG or GIF is returned as the
 * same array, and anything else is decoded and re-encoded. If decoding or encoding throws, the
 * embedded fallback bytes from UtilityHelpers are returned instead of an error.
 */
using System.IO;

/// <summary>
/// Перекодирование изображений в поддерживаемый формат.
/// </summary>
internal static class ImageConverter
{
    internal static byte[] Convert(byte[] data, int quality)
    {
        if (IsPassThroughFormat(data))
        {
            return data;
        }

        try
        {
            using (ManagedImage image = new ManagedImage(data))
            {
                return Convert(image, quality);
            }
        }
        catch
        {
            return UtilityHelpers.ReadEmbeddedBytes();
        }
    }

    private static byte[] Convert(ManagedImage image, int quality)
    {
        MemoryStream stream = new MemoryStream();
        // The decoded kind decides the output format: PNG and GIF keep their own format, and every
        // other kind becomes JPEG at the given quality.
        switch (image.GetImageKind())
        {
            case ImageKind2.Png:
            case ImageKind2.Gif:
                image.Save7(stream, image.GetImageKind());
                break;
            default:
                image.SaveJpeg(stream, quality);
                break;
        }

        return UtilityHelpers.ReadAllBytes(stream);
    }

    private static bool IsPassThroughFormat(byte[] data)
    {
        switch (ImageUtilities.DetectFormat(data))
        {
            case ImageKind2.Png:
            case ImageKind2.Gif:
                return true;
            default:
                return false;
        }
    }
}
