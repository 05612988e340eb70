/*
 * Writes bitmaps as TIFF through GDI+, possibly across several frames. Save must come first: it
 * records the compression, converts the bitmap if that compression needs it, builds the encoder
 * parameters and saves the first image. AppendFrame adds further frames with the same compression,
 * and FlushFrames ends the sequence. Both replace the first encoder parameter, which is the save
 * flag only when Save was called with flag true. The image and parameters are kept in fields
 * between calls. Dispose frees the image only if Save created it.
 */
using System;
using System.Collections;
using System.Text;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

internal sealed class TiffPageSaver : IDisposable
{
    /// <summary>
    /// Maps each Compression2 value to its GDI+ compression EncoderValue. A value not in the map
    /// gives null from the Hashtable, and unboxing that null in GetEncoderValue throws.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private static readonly Hashtable compressionMap;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private Compression2 compression;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private System.Drawing.Image image;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private System.Drawing.Imaging.EncoderParameters encoderParameters;
    /// <summary>
    /// True when Save replaced the caller's bitmap with a converted copy. Only then does Dispose
    /// dispose it; the caller's own bitmap is left to the caller.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private bool ownsImage;

    static TiffPageSaver()
    {
        compressionMap = new Hashtable();
        compressionMap.Add(Compression2.None, EncoderValue.CompressionNone);
        compressionMap.Add(Compression2.Rle, EncoderValue.CompressionRle);
        compressionMap.Add(Compression2.Lzw, EncoderValue.CompressionLZW);
        compressionMap.Add(Compression2.Ccitt3, EncoderValue.CompressionCCITT3);
        compressionMap.Add(Compression2.Ccitt4, EncoderValue.CompressionCCITT4);
    }

    public TiffPageSaver()
        : base()
    {
    }

    public void Dispose()
    {
        if (ownsImage && image != null)
        {
            image.Dispose();
            image = null;
        }

        System.GC.SuppressFinalize(this);
    }

    public void Save(Bitmap bz, Stream stream, Compression2 compressionType, bool flag)
    {
        compression = compressionType;
        image = ConvertForCompression(bz, compressionType);
        System.Drawing.Imaging.ImageCodecInfo imageCodecInfo = CodecLookup.GetEncoder(System.Drawing.Imaging.ImageFormat.Tiff);
        encoderParameters = CreateEncoderParameters(compressionType, flag);
        image.Save(stream, imageCodecInfo, encoderParameters);
        // Decided after saving by reference comparison: if conversion returned the same bitmap,
        // ownership stays with the caller.
        ownsImage = image != bz;
    }

    public void AppendFrame(PixelImage frame)
    {
        Bitmap source = frame.GetBitmap();
        Bitmap bz = ConvertForCompression(source, compression);
        // Replaces the first parameter's value while keeping its encoder, then appends the
        // converted frame. A converted copy is disposed right away; the frame's own bitmap is not.
        encoderParameters.Param[0] = new EncoderParameter(encoderParameters.Param[0].Encoder, 23L);
        image.SaveAdd(bz, encoderParameters);
        if (bz != source)
        {
            bz.Dispose();
        }
    }

    public void FlushFrames()
    {
        // Replaces the first parameter in the same way with a different value, then calls SaveAdd
        // with no image.
        encoderParameters.Param[0] = new EncoderParameter(encoderParameters.Param[0].Encoder, 20L);
        image.SaveAdd(encoderParameters);
    }

    /// <summary>
    /// For Rle, Ccitt3 and Ccitt4, a bitmap not already 1bpp indexed is replaced by a new
    /// monochrome bitmap from BitmapThresholder. Every other compression returns the input object
    /// itself. Callers compare references to learn whether a new bitmap was made.
    /// </summary>
    private static Bitmap ConvertForCompression(Bitmap bz, Compression2 compressionType)
    {
        Compression2 compressionType2 = compressionType;
        if (compressionType2 != Compression2.Rle)
        {
            if (compressionType2 != Compression2.Ccitt3)
            {
                if (compressionType2 == Compression2.Ccitt4)
                {
                    if (bz.PixelFormat != System.Drawing.Imaging.PixelFormat.Format1bppIndexed)
                    {
                        bz = new BitmapThresholder().ToMonochrome(bz);
                    }
                }
            }
            else if (bz.PixelFormat != System.Drawing.Imaging.PixelFormat.Format1bppIndexed)
            {
                bz = new BitmapThresholder().ToMonochrome(bz);
            }
        }
        else if (bz.PixelFormat != System.Drawing.Imaging.PixelFormat.Format1bppIndexed)
        {
            bz = new BitmapThresholder().ToMonochrome(bz);
        }
        return bz;
    }

    private static System.Drawing.Imaging.EncoderParameters CreateEncoderParameters(Compression2 compressionType, bool flag)
    {
        System.Drawing.Imaging.EncoderParameter encoderParameter = new
                  System.Drawing.Imaging.EncoderParameter(System.Drawing.Imaging.Encoder.Compression,
                         (long)(int)GetEncoderValue(compressionType));
        System.Drawing.Imaging.EncoderParameters parameters;
        // With flag, there are two parameters: a save flag at index 0 and compression at index 1.
        // Without flag, compression alone sits at index 0.
        if (flag)
        {
            parameters = new System.Drawing.Imaging.EncoderParameters(2);
            parameters.Param[0] = new System.Drawing.Imaging.EncoderParameter(
                    System.Drawing.Imaging.Encoder.SaveFlag, 18L);
            parameters.Param[1] = encoderParameter;
            return parameters;
        }
        else
        {
            parameters = new System.Drawing.Imaging.EncoderParameters();
            parameters.Param[0] = encoderParameter;
            return parameters;
        }
    }

    private static System.Drawing.Imaging.EncoderValue GetEncoderValue(Compression2 compressionType)
    {
        return (System.Drawing.Imaging.EncoderValue)compressionMap[compressionType];
    }
}
