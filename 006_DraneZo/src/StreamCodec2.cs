/*
 * Returns JPEG and PNG bytes unchanged. Other images are loaded into a RasterCanvas, converted by
 * ConvertImage, and the canvas is disposed afterward. Any exception during loading or converting
 * is caught, and the result of StreamCopier.beqd() is returned in its place.
 */
using System.IO;

internal static class StreamCodec2
{
    internal static byte[] DecodeBytes(byte[] imageBytes, int decodedFrame)
    {
        if (IsAlreadyConverted(imageBytes))
        {
            return imageBytes;
        }

        try
        {
            RasterCanvas image = new RasterCanvas(imageBytes);
            try
            {
                return ConvertImage(image, decodedFrame);
            }
            finally
            {
                image.Dispose();
            }
        }
        catch
        {
            return StreamCopier.beqd();
        }

    }
    private static byte[] ConvertImage(RasterCanvas image, int decodedFrame)
    {
        var resultStream = new MemoryStream();
        // JPEG and PNG are written back as their own detected kind; TIFF, GIF and any other kind
        // go through fvpt with the requested frame index.
        switch (image.fvpj())
        {
            case ImageKind.Jpeg:
            case ImageKind.Png:
                image.fvps(resultStream, image.fvpj());
                break;
            case ImageKind.Tiff:
            case ImageKind.Gif:
            default:
                image.fvpt(resultStream, decodedFrame);
                break;
        }
        return StreamCopier.bepz(resultStream);
    }

    private static bool IsAlreadyConverted(byte[] image)
    {
        var imageType = ImageCodec.DetectFormat(image);
        //image is already converted
        switch (imageType)
        {
            case ImageKind.Jpeg:
            case ImageKind.Png:
                return true;
            case ImageKind.Tiff:
            case ImageKind.Gif:
            default:
                return false;
        }
    }
}
