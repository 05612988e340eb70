/*
 * Saves GDI+ images either as JPEG at a given quality or as TIFF with a compression chosen by
 * ImageLayer, including multi-page TIFF. SaveTiff writes the first page and returns an
 * ImageEncoderContext holding the saved image, the layer and the encoder parameters. For several
 * pages, call SaveTiff with i true, then AppendFrame for each further page on that context, then
 * CloseMultiPage. For Rle, Ccitt3 and Ccitt4, any image not already 1 bpp indexed is first
 * thresholded to black and white.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Security;
using Aspose.Cells;

internal sealed class TiffImageSaver
{
    /// <summary>
    /// Maps each of the five ImageLayer values to the matching GDI+ compression value. It is filled
    /// once by the static constructor.
    /// </summary>
    private static readonly Hashtable compressionMap;

    private TiffImageSaver()
    {
    }

    static TiffImageSaver()
    {
        compressionMap = new Hashtable();
        compressionMap.Add(ImageLayer.None, EncoderValue.CompressionNone);
        compressionMap.Add(ImageLayer.Rle, EncoderValue.CompressionRle);
        compressionMap.Add(ImageLayer.Lzw, EncoderValue.CompressionLZW);
        compressionMap.Add(ImageLayer.Ccitt3, EncoderValue.CompressionCCITT3);
        compressionMap.Add(ImageLayer.Ccitt4, EncoderValue.CompressionCCITT4);
    }

    /// <summary>
    /// g is passed as the JPEG quality encoder parameter.
    /// </summary>
    public static void SaveJpeg(Image c, Stream e, int g)
    {
        ImageCodecInfo jpegCodec = GetEncoder(ImageFormat.Jpeg);
        EncoderParameters encoderParameters = new EncoderParameters(1);
        encoderParameters.Param[0] = new EncoderParameter(Encoder.Quality, (long)g);
        c.Save(e, jpegCodec, encoderParameters);
    }

    /// <summary>
    /// When i is true, the parameters start a multi-frame save, and the returned context must then
    /// be used by AppendFrame and CloseMultiPage.
    /// </summary>
    public static ImageEncoderContext SaveTiff(Image c, Stream e, ImageLayer g, bool i)
    {
        // The monochrome copy replaces c, so it is both saved and stored in the context. The
        // caller's bitmap is not changed.
        if (RequiresMonochrome(g) && c.PixelFormat != PixelFormat.Format1bppIndexed)
        {
            c = ConvertToMonochrome((Bitmap)c);
        }

        EncoderParameters encoderParameters = CreateEncoderParameters(g, i);
        ImageCodecInfo tiffCodec = GetEncoder(ImageFormat.Tiff);
        c.Save(e, tiffCodec, encoderParameters);
        ImageEncoderContext result = default(ImageEncoderContext);
        result.SetImage(c);
        result.SetLayer(g);
        result.SetEncoderParameters(encoderParameters);
        return result;
    }

    /// <summary>
    /// Requires a context from SaveTiff with i true, so that Param[0] is the save-flag slot. 23 is
    /// EncoderValue.FrameDimensionPage, which adds c as a new page.
    /// </summary>
    public static void AppendFrame(Image c, ImageEncoderContext e)
    {
        if (RequiresMonochrome(e.GetLayer()) && c.PixelFormat != PixelFormat.Format1bppIndexed)
        {
            c = ConvertToMonochrome((Bitmap)c);
        }

        e.GetEncoderParameters().Param[0] = new EncoderParameter(e.GetEncoderParameters().Param[0].Encoder, 23L);
        e.GetImage().SaveAdd(c, e.GetEncoderParameters());
    }

    /// <summary>
    /// 20 is EncoderValue.Flush, which finishes the multi-page file written through the context's
    /// image.
    /// </summary>
    public static void CloseMultiPage(ImageEncoderContext c)
    {
        c.GetEncoderParameters().Param[0] = new EncoderParameter(c.GetEncoderParameters().Param[0].Encoder, 20L);
        c.GetImage().SaveAdd(c.GetEncoderParameters());
    }

    /// <summary>
    /// Redraws c onto a new default-format bitmap, which is 32 bpp ARGB. The resolution is copied
    /// only when CellsHelper.cbpb is false.
    /// </summary>
    private static Bitmap CopyToArgb(Bitmap c)
    {
        Bitmap bitmap = new Bitmap(c.Width, c.Height);
        if (!CellsHelper.cbpb(c))
        {
            bitmap.SetResolution(c.HorizontalResolution, c.VerticalResolution);
        }

        using (Graphics graphics = Graphics.FromImage((Image)bitmap))
        {
            graphics.DrawImage(c, new Point(0, 0));
        }
        return bitmap;
    }

    /// <summary>
    /// Converts to 1 bpp by marking each pixel whose brightness is above 0.5. Brightness uses RGB
    /// only, so alpha has no effect. Bits are packed with the most significant bit first.
    /// </summary>
    [SecuritySafeCritical]
    private static Bitmap ConvertToMonochrome(Bitmap c)
    {
        Bitmap original = c;
        // The byte walk below expects 4 bytes per pixel, so other formats are first redrawn as 32
        // bpp ARGB.
        if (c.PixelFormat != PixelFormat.Format32bppArgb)
        {
            c = CopyToArgb(c);
        }

        BitmapData bitmapData = c.LockBits(new Rectangle(0, 0, c.Width, c.Height),
            ImageLockMode.ReadOnly, c.PixelFormat);
        Bitmap bitmap = new Bitmap(bitmapData.Width, c.Height, PixelFormat.Format1bppIndexed);
        if (!CellsHelper.cbpb(c))
        {
            bitmap.SetResolution(c.HorizontalResolution, c.VerticalResolution);
        }

        BitmapData bitmapData2 = bitmap.LockBits(
            new Rectangle(0, 0, bitmap.Width, bitmap.Height),
            ImageLockMode.ReadWrite, PixelFormat.Format1bppIndexed);
        int num = 0;
        // Padding bytes at the end of each output row. Example: width 10 needs 2 bytes, so a
        // stride of 4 leaves 2 to skip.
        int num2 = bitmapData2.Stride - (bitmapData2.Width + 7) / 8;
        int num3 = bitmapData.Stride * bitmapData.Height;
        byte[] array = new byte[num3];
        // Pixel data is copied out before unlocking. Only the temporary ARGB copy is disposed; the
        // caller's bitmap is left alone.
        Marshal.Copy(bitmapData.Scan0, array, 0, num3);
        c.UnlockBits(bitmapData);
        if (c != original)
        {
            c.Dispose();
        }
        // The output buffer is read from the new bitmap first, so skipped padding bytes keep their
        // existing contents when it is written back.
        num3 = bitmapData2.Stride * bitmapData2.Height;
        byte[] array2 = new byte[num3];
        Marshal.Copy(bitmapData2.Scan0, array2, 0, num3);
        int num4 = 0;
        int num5 = 0;
        for (int i = 0; i < bitmapData.Height; i++)
        {
            byte b = 0;
            for (int j = 0; j < bitmapData.Width; j++)
            {
                // Memory order is blue, green, red, alpha, which is why the values are passed to
                // FromArgb in reverse.
                byte b2 = array[num5++];
                byte b3 = array[num5++];
                byte b4 = array[num5++];
                if (Color.FromArgb(array[num5++], b4, b3, b2).GetBrightness() > 0.5f)
                {
                    // A set bit marks a bright pixel. Example: bright, dark, bright gives 0xA0 for
                    // the first three bits.
                    b |= (byte)(128 >> num);
                }

                num++;
                if (num == 8)
                {
                    array2[num4++] = b;
                    num = 0;
                    b = 0;
                }
            }

            // A row whose width is not a multiple of 8 flushes its partly filled last byte.
            if (num != 0)
            {
                array2[num4++] = b;
                num = 0;
            }

            // Padding is skipped between rows only, not after the last one.
            if (i < bitmapData.Height - 1)
            {
                num4 += num2;
            }
        }

        Marshal.Copy(array2, 0, bitmapData2.Scan0, num3);
        bitmap.UnlockBits(bitmapData2);
        return bitmap;
    }

    /// <summary>
    /// The compression parameter goes last. With e true, slot 0 holds the save flag that
    /// AppendFrame and CloseMultiPage later replace.
    /// </summary>
    private static EncoderParameters CreateEncoderParameters(ImageLayer c, bool e)
    {
        EncoderParameter encoderParameter =
            new EncoderParameter(Encoder.Compression, (int)GetCompression(c));
        if (e)
        {
            EncoderParameters encoderParameters = new EncoderParameters(2);
            // 18 is EncoderValue.MultiFrame, which starts a multi-page file.
            encoderParameters.Param[0] = new EncoderParameter(Encoder.SaveFlag, 18L);
            encoderParameters.Param[1] = encoderParameter;
            return encoderParameters;
        }

        // The parameterless constructor gives a single slot, enough for the compression value
        // alone.
        EncoderParameters encoderParameters2 = new EncoderParameters();
        encoderParameters2.Param[0] = encoderParameter;
        return encoderParameters2;
    }

    /// <summary>
    /// An ImageLayer outside the five mapped values returns null from the Hashtable, and unboxing
    /// it throws.
    /// </summary>
    private static EncoderValue GetCompression(ImageLayer c)
    {
        return (EncoderValue)compressionMap[c];
    }

    /// <summary>
    /// Returns the first installed encoder whose FormatID equals the format's Guid, and throws
    /// ArgumentException if none matches.
    /// </summary>
    private static ImageCodecInfo GetEncoder(ImageFormat c)
    {
        ImageCodecInfo[] imageEncoders = ImageCodecInfo.GetImageEncoders();
        for (int i = 0; i < imageEncoders.Length; i++)
        {
            if (imageEncoders[i].FormatID == c.Guid)
            {
                return imageEncoders[i];
            }
        }

        throw new ArgumentException("Codec Not Found For: " + c + ".");
    }

    private static bool RequiresMonochrome(ImageLayer c)
    {
        return c == ImageLayer.Rle || c == ImageLayer.Ccitt3 || c == ImageLayer.Ccitt4;
    }
}
