/*
 * Turns a System.Drawing bitmap into a byte array in one of three ways. A 1-bit indexed bitmap is
 * written as BMP, then masked in a given color through ImageElement5. A bitmap with alpha, when no
 * color is given, is encoded as a MemoryBmp body behind a 24-bit DIB header. Any other bitmap is
 * encoded as JPEG.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

internal sealed class BitmapEncoder
{
    public static byte[] BitmapToBytes(System.Drawing.Bitmap bitmap, ImageFormat format)
    {
        byte[] result = null;
        using (MemoryStream memoryStream = new MemoryStream())
        {
            // Save writes the whole image into the memory stream, and ToArray then copies out
            // exactly the bytes written.
            bitmap.Save((Stream) memoryStream, format);
            result = memoryStream.ToArray();
        }
        return result;
    }

    internal static byte[] ToPdfImageBytes(System.Drawing.Bitmap bitmap, Color color)
    {
        if (bitmap.PixelFormat == PixelFormat.Format1bppIndexed)
        {
            byte[] bytes = (byte[]) null;
            using (MemoryStream memoryStream = new MemoryStream())
            {
                bitmap.Save((Stream) memoryStream, ImageFormat.Bmp);
                bytes = memoryStream.ToArray();
            }
            // The BMP bytes and the bitmap's full size build an image element at the origin. The
            // result comes from ApplyMask using the requested color, not from the raw BMP.
            return ImageElement5.ApplyMask(new ImageElement5(new PointF(0.0f, 0.0f), new SizeF((float) bitmap.Width, (float) bitmap.Height), bytes), new ContextBinding(ColorValue6.FromColor(color)), true, false).GetBytes();
        }
        using (MemoryStream memoryStream1 = new MemoryStream())
        {
            // This branch runs only when the pixel format has alpha and the color is empty. An
            // alpha bitmap with a real color falls through to JPEG.
            if (System.Drawing.Image.IsAlphaPixelFormat(bitmap.PixelFormat) && color.IsEmpty)
            {
                SettingsStore settings = new SettingsStore();
                settings.SetColor(ColorOptions.ColorKey, color);
                settings.SetString(ColorOptions.CaptionKey, StringTable5.Lookup(-844690054));
                settings.SetInt(ColorOptions.LevelKey, 1);
                ImageCanvas.SaveImage(bitmap, ImageFormat.MemoryBmp, settings, (Stream) memoryStream1);
                byte[] array3 = memoryStream1.ToArray();
                // The header is built from the bitmap's own size and resolution and is written in
                // front of the encoded body.
                BitmapInfoHeader dibHeader = BitmapEncoder.CreateBitmapInfo(bitmap);
                // The header's total size only sets the stream's starting capacity. The stream
                // still grows to hold the body that follows.
                using (MemoryStream memoryStream2 = new MemoryStream(dibHeader.GetTotalSize()))
                {
                    BinaryWriter binaryWriter = new BinaryWriter((Stream) memoryStream2);
                    dibHeader.Write(binaryWriter);
                    binaryWriter.Write(array3);
                    return memoryStream2.ToArray();
                }
            }
            // The JPEG path uses a fresh SettingsStore with nothing set.
            ImageCanvas.SaveImage(bitmap, ImageFormat.Jpeg, new SettingsStore(), (Stream) memoryStream1);
            return memoryStream1.ToArray();
        }
    }

    internal static BitmapInfoHeader CreateBitmapInfo(System.Drawing.Bitmap bitmap)
    {
        // The header always declares 24 bits per pixel, one plane, no compression and no color
        // table. Resolutions are cut to whole numbers by the int cast, and Update is called only
        // after every field is set.
        BitmapInfoHeader header = new BitmapInfoHeader();
        header.SetHeight(bitmap.Height);
        header.SetWidth(bitmap.Width);
        header.SetHorizontalResolution((int) bitmap.HorizontalResolution);
        header.SetVerticalResolution((int) bitmap.VerticalResolution);
        header.SetColorTable(null);
        header.SetBitCount(24);
        header.SetPlanes(1);
        header.SetCompression(0);
        header.Update();
        return header;
    }
}
