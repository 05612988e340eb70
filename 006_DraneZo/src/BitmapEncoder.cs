/*
 * Turns a Bitmap into encoded bytes. EncodeToBytes saves in the format it is given. EncodeImage
 * picks one of three routes by pixel format. A 1-bit indexed image goes through a BMP round trip
 * and an EditableImage fill effect. An image whose format carries alpha, with an empty background,
 * is saved as MemoryBmp bytes behind a header from CreateBitmapHeader. Every other image is saved
 * as JPEG. Each route copies its bytes out of a MemoryStream that a finally block then disposes.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

internal sealed class BitmapEncoder
{
    /// <summary>
    /// ToArray copies the buffer before the finally disposes the stream, so the returned array
    /// stays usable.
    /// </summary>
    public static byte[] EncodeToBytes(Bitmap bitmap, ImageFormat format)
    {
        var stream = new MemoryStream();
        try
        {
            bitmap.Save(stream, format);
            byte[] data = stream.ToArray();
            return data;
        }
        finally
        {
            stream.Dispose();
        }
    }

    internal static byte[] EncodeImage(Bitmap bitmap, Color background)
    {
        MemoryStream stream;
        LayeredDictionary settings;
        MemoryStream bmpStream;
        EditableImage image;
        byte[] result;
        MemoryStream output;
        byte[] bmpData;
        BitmapFile2 header;
        BinaryWriter writer;
        bool isMonochrome = (bitmap.PixelFormat == PixelFormat.Format1bppIndexed);
        if (isMonochrome)
        {
            bmpData = null;
            bmpStream = new MemoryStream();
            try
            {
                bitmap.Save(bmpStream, ImageFormat.Bmp);
                bmpData = bmpStream.ToArray();
            }
            finally
            {
                bmpStream.Dispose();
            }

            // The image is placed at the origin with the bitmap's own size. ApplyEffect then gets
            // a solid brush in the background colour, with the flags true and false.
            image = new EditableImage(new PointF(0f, 0f), new SizeF((float)bitmap.Width, (float)bitmap.Height), bmpData);
            image = EditableImage.ApplyEffect(image, new SolidFillBrush(ColorValue9.FromDrawingColor(background)), true, false);
            result = image.GetBytes();
        }
        else
        {
            stream = new MemoryStream();
            try
            {
                // Alpha is kept only when the format carries alpha and no background colour is
                // set. With a background, or without alpha, the JPEG save below runs instead.
                bool keepAlpha = Image.IsAlphaPixelFormat(bitmap.PixelFormat) && background.IsEmpty;
                if (keepAlpha)
                {
                    settings = new LayeredDictionary();
                    settings.SetColor(EncoderSettings.BackgroundColorKey, background);
                    settings.SetText(EncoderSettings.FormatKey, StringDecoder2.GetString(1580640431));
                    settings.SetInt(EncoderSettings.QualityKey, 1);
                    BitmapGraphicsContext.SaveImage(bitmap, ImageFormat.MemoryBmp, settings, stream);
                    byte[] pixels = stream.ToArray();
                    // The MemoryBmp bytes follow this header in the returned array. That early
                    // return skips result, but the outer finally still disposes stream.
                    header = CreateBitmapHeader(bitmap);
                    output = new MemoryStream(header.__nb1052fecc52c635247c968f6());
                    try
                    {
                        writer = new BinaryWriter(output);
                        header.WriteHeader(writer);
                        writer.Write(pixels);
                        return output.ToArray();
                    }
                    finally
                    {
                        output.Dispose();
                    }
                }

                BitmapGraphicsContext.SaveImage(bitmap, ImageFormat.Jpeg, new LayeredDictionary(), stream);
                result = stream.ToArray();
            }
            finally
            {
                if (stream != null)
                    stream.Dispose();
            }
        }

        return result;
    }

    /// <summary>
    /// Fills in the header for the alpha route: the bitmap's size and resolution, 24 bits per
    /// pixel, one plane, no palette and no extra info. UpdateSizes runs last, so it sees every
    /// field already set.
    /// </summary>
    internal static BitmapFile2 CreateBitmapHeader(Bitmap bitmap)
    {
        var header = new BitmapFile2();
        header.SetHeight(bitmap.Height);
        header.SetWidth(bitmap.Width);
        // Resolution is converted from dots per inch and truncated to whole pixels per meter.
        header.SetXPixelsPerMeter((int)(bitmap.HorizontalResolution / 0.0254f));
        // Example: 96 dpi divided by 0.0254 is about 3779.5, which the cast truncates to 3779.
        header.SetYPixelsPerMeter((int)(bitmap.VerticalResolution / 0.0254f));
        header.SetExtraInfo(null);
        header.SetBitsPerPixel(24);
        header.SetPlanes(1);
        header.SetPaletteSize(0);
        header.UpdateSizes();
        return header;
    }
}
