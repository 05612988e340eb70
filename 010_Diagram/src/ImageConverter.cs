/// <summary>
/// Converts image bytes for output. Data detected as Png or Gif comes back unchanged. Other data is
/// decoded and re-encoded in its stored format when that is Png or Gif, else as JPEG at the given
/// quality. Any failure yields ReadResourceBytes instead.
/// </summary>
internal sealed class ImageConverter
{
    private ImageConverter() { }

    internal static byte[] ConvertToFormat(byte[] image, int quality)
    {
        // Detection runs before decoding, so Png and Gif input is never re-encoded.
        if (IsLosslessFormat(image))
            return image;
        try
        {
            using (PixelImage accessor = new PixelImage(image))
            {
                return Encode(accessor, quality);
            }
        }
        catch
        {
            // The bare catch also covers failures in Encode and in disposing the image.
            return DataConversionHelper.ReadResourceBytes();
        }
    }

    private static byte[] Encode(PixelImage accessor, int quality)
    {
        System.IO.MemoryStream ms = new System.IO.MemoryStream();

        switch (accessor.GetStoredFormat())
        {
            case ImageFormat2.Png:
            case ImageFormat2.Gif:
                accessor.SaveAs(ms, accessor.GetStoredFormat());
                break;
            case ImageFormat2.Jpeg:
            default:
                accessor.SaveAsJpeg(ms, quality);
                break;
        }
        return DataConversionHelper.ReadAllBytes(ms);
    }
    private static bool IsLosslessFormat(byte[] image)
    {
        ImageFormat2 format = ImageFormatDetector.DetectFormat(image);
        switch (format)
        {
            case ImageFormat2.Png:
            case ImageFormat2.Gif:
                return true;
            case ImageFormat2.Jpeg:
            default:
                return false;
        }
    }
}
