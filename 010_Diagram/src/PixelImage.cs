/*
 * Wraps a System.Drawing Bitmap for loading, resampling, filtering, encoding and raw pixel
 * extraction. Instances are built from a size, from encoded bytes or from a texture fill, and each
 * constructor goes through SetBitmap, which also records the decoded container format. A
 * useScreenDpi flag, set from ImageFormatDetector results, makes the resolution getters report
 * screen DPI until a Save method calls NormalizeResolution, which stamps that DPI into a copy of
 * the bitmap and clears the flag. Several operations build a new Bitmap, dispose the old one and
 * swap it in, so a reference obtained from GetBitmap can go stale after them.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Security;

/// <summary>
/// Owns the wrapped bitmap: Dispose and ReleaseBitmap release it, and methods that replace it
/// dispose the previous instance themselves.
/// </summary>
internal sealed class PixelImage : IDisposable
{
    /// <summary>
    /// Pixel format value with no named PixelFormat member; bitmaps reporting it are copied on load
    /// and converted before JPEG encoding.
    /// </summary>
    private const PixelFormat Format32bppCmyk = (PixelFormat)8207;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private Bitmap bitmap;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private ImageFormat2 storedFormat;

    /// <summary>
    /// When true, the resolution getters ignore the bitmap's own DPI and return screen DPI;
    /// NormalizeResolution clears it after writing that DPI into the bitmap.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool useScreenDpi;

    public PixelImage(int width, int height) : this(width, height, ImageFormatDetector.GetScreenDpi(), ImageFormatDetector.GetScreenDpi())
    {
    }

    public PixelImage(int width, int height, float horizontalResolution, float verticalResolution) : this(width, height, horizontalResolution, verticalResolution, PixelFormat.Format32bppArgb)
    {
    }

    public PixelImage(int width, int height, float horizontalResolution, float verticalResolution, PixelFormat pixelFormat)
    {
        // Indexed formats are swapped for 32bppArgb because Graphics.FromImage cannot draw onto
        // indexed bitmaps, and CloneRegion and Resample pass the source's format here before
        // drawing into the result. ClassifyPixelFormat throws for formats it does not list.
        if (ClassifyPixelFormat(pixelFormat) == PixelKind.Indexed)
        {
            pixelFormat = PixelFormat.Format32bppArgb;
        }

        var newBitmap = new Bitmap(width, height, pixelFormat);
        // A zero resolution on either axis keeps the Bitmap's default resolution.
        if (horizontalResolution != 0f && verticalResolution != 0f)
        {
            newBitmap.SetResolution(horizontalResolution, verticalResolution);
        }

        SetBitmap(newBitmap);
    }

    public PixelImage(byte[] data)
    {
        var stream = new MemoryStream(data);
        try
        {
            var loaded = new Bitmap(stream);
            // CMYK bitmaps are copied into a new Bitmap and the loaded one is disposed. Non-CMYK
            // bitmaps still depend on the stream, so it is kept open for them.
            if (loaded.PixelFormat == Format32bppCmyk)
            {
                SetBitmap(new Bitmap(loaded));
                loaded.Dispose();
            }
            else
            {
                SetBitmap(loaded);
                stream = null;
            }
        }
        finally
        {
            // If the Bitmap constructor throws, the stream is still disposed here; after a
            // successful non-CMYK load it is null and left to the bitmap.
            stream?.Dispose();
        }

        // The flag is derived from the encoded bytes, not from the decoded bitmap.
        useScreenDpi = ImageFormatDetector.GetImageInfo(data).pfs();
    }

    public PixelImage(TextureBrushSettings settings)
    {
        // Only texture fills carry an image; any other fill source is rejected.
        if (settings.GetSource() != FillKind.Texture)
        {
            throw new ArgumentException(StringTable.GetString2(-231306103));
        }

        using var brush = (TextureBrush)BrushConverter.ToBrush((MarkupNode)settings);
        SetBitmap((Bitmap)brush.Image);
        // Metafile image data also makes the resolution getters report screen DPI.
        useScreenDpi = ImageFormatDetector.GetImageInfo(settings.GetImageData()).pfs() || ImageFormatDetector.IsMetafileData(settings.GetImageData());
    }

    private PixelImage(Bitmap source)
    {
        SetBitmap(source);
    }

    private void SetBitmap(Bitmap source)
    {
        bitmap = source;
        storedFormat = FromRawFormat(bitmap.RawFormat);
    }

    public void Dispose()
    {
        ReleaseBitmap();
        GC.SuppressFinalize(this);
    }

    public void ReleaseBitmap()
    {
        // After release the field is null, so accessors that read bitmap properties throw
        // NullReferenceException.
        if (bitmap != null)
        {
            bitmap.Dispose();
            bitmap = null;
        }
    }

    public int GetWidth()
    {
        return bitmap.Width;
    }

    public int GetHeight()
    {
        return bitmap.Height;
    }

    public float GetHorizontalResolution()
    {
        if (!useScreenDpi)
        {
            return bitmap.HorizontalResolution;
        }

        return ImageFormatDetector.GetScreenDpi();
    }

    public float GetVerticalResolution()
    {
        if (!useScreenDpi)
        {
            return bitmap.VerticalResolution;
        }

        return ImageFormatDetector.GetScreenDpi();
    }

    public ImageFormat2 GetStoredFormat()
    {
        return storedFormat;
    }

    public PixelKind GetPixelKind()
    {
        // Normalizing first means formats ClassifyPixelFormat would reject, such as the CMYK
        // value, become 32bppArgb and report Rgb, and 16bppGrayScale becomes 24bppRgb, so this
        // never throws and never returns Gray.
        return ClassifyPixelFormat(NormalizePixelFormat(bitmap.PixelFormat));
    }

    public Bitmap GetBitmap()
    {
        return bitmap;
    }

    public void SetPixelColor(int x, int y, ArgbColor color)
    {
        bitmap.SetPixel(x, y, color.ToColor());
    }

    public int GetPixelArgb(int x, int y)
    {
        return bitmap.GetPixel(x, y).ToArgb();
    }

    public void DrawRegionOnto(Rectangle sourceRegion, PixelImage target, Rectangle targetRegion)
    {
        // Scales the source rectangle into the target rectangle with bicubic interpolation; the
        // target must not be indexed, which the constructors guarantee.
        using var graphics = Graphics.FromImage(target.bitmap);
        graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
        graphics.DrawImage(bitmap, targetRegion, sourceRegion, GraphicsUnit.Pixel);
    }

    public PixelImage CloneRegion(Rectangle region)
    {
        // The clone uses the reported resolution, which is screen DPI while useScreenDpi is set,
        // and the source pixel format unless that format is indexed.
        var clone = new PixelImage(region.Width, region.Height, GetHorizontalResolution(), GetVerticalResolution(), bitmap.PixelFormat);
        DrawRegionOnto(region, clone, clone.GetBounds());
        return clone;
    }

    public PixelImage Resample(int width, int height, float horizontalResolution, float verticalResolution)
    {
        var resampled = new PixelImage(width, height, horizontalResolution, verticalResolution, bitmap.PixelFormat);
        DrawRegionOnto(GetBounds(), resampled, resampled.GetBounds());
        return resampled;
    }

    public Rectangle GetBounds()
    {
        return new Rectangle(0, 0, bitmap.Width, bitmap.Height);
    }

    public void SaveToFile(string path, ImageFormat2 format)
    {
        using var stream = File.Create(path);
        SaveAs(stream, format);
    }

    public void SaveAs(Stream stream, ImageFormat2 format)
    {
        ImageFormat2 target = format;
        // TIFF is written with LZW compression and JPEG at quality 80; other formats such as Emf,
        // Wmf and Gif throw.
        switch (target)
        {
        case ImageFormat2.Tiff:
            SaveAsTiff(stream, Compression2.Lzw);
            break;
        case ImageFormat2.Png:
            SaveAsPng(stream);
            break;
        case ImageFormat2.Jpeg:
            SaveAsJpeg(stream, 80);
            break;
        case ImageFormat2.Bmp:
            SaveAsBmp(stream);
            break;
        default:
            throw new InvalidOperationException(StringTable.GetString2(-231306390));
        }
    }

    public void SaveAsJpeg(Stream stream, int quality)
    {
        // Resolution is normalized before the CMYK check, so the 24bpp copy inherits the stamped
        // DPI.
        NormalizeResolution();
        if (bitmap.PixelFormat == Format32bppCmyk)
            ConvertTo24bppRgb();
        WriteJpeg(bitmap, stream, quality);
    }

    public void SaveAsPng(Stream stream)
    {
        NormalizeResolution();
        // Only when DetectPlatform returns 0 is the PNG encoder output written as is; on other
        // platforms it is buffered and rewritten with an explicit resolution chunk.
        if (PlatformUtil.DetectPlatform() == 0)
        {
            WritePng(bitmap, stream);
            return;
        }

        Stream buffer = new MemoryStream();
        WritePng(bitmap, buffer);
        WritePngWithResolution(buffer, stream, GetHorizontalResolution(), GetVerticalResolution());
    }

    public void SaveAsBmp(Stream stream)
    {
        NormalizeResolution();
        WriteBmp(bitmap, stream);
    }

    public void SaveAsTiff(Stream stream, Compression2 compression)
    {
        NormalizeResolution();
        var saver = new TiffPageSaver();
        try
        {
            saver.Save(bitmap, stream, compression, false);
        }
        finally
        {
            saver.Dispose();
        }
    }

    /// <summary>
    /// Encodes with an explicit quality parameter; the encoder comes from CodecLookup.ymx.
    /// </summary>
    private static void WriteJpeg(Image image, Stream stream, int quality)
    {
        var codec = CodecLookup.ymx(ImageFormat.Jpeg);
        var parameters = new EncoderParameters();
        parameters.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, quality);
        try
        {
            image.Save(stream, codec, parameters);
        }
        catch (ExternalException)
        {
            // On a GDI+ ExternalException the stream is rewound and encoding is retried from a
            // fresh Bitmap copy of the image, so the stream must be seekable.
            stream.Position = 0L;
            var copy = new Bitmap(image);
            try
            {
                copy.Save(stream, codec, parameters);
            }
            finally
            {
                copy.Dispose();
            }
        }
    }

    private static void WritePng(Image image, Stream stream)
    {
        image.Save(stream, CodecLookup.ymx(ImageFormat.Png), null);
    }

    private static void WriteBmp(Image image, Stream stream)
    {
        image.Save(stream, CodecLookup.ymx(ImageFormat.Bmp), null);
    }

    private void NormalizeResolution()
    {
        // The copy carries screen DPI in its header so encoders write that value; the old bitmap
        // is disposed and the flag is cleared, so the getters then read the same DPI from the
        // bitmap itself.
        if (useScreenDpi)
        {
            var copy = new Bitmap(bitmap);
            copy.SetResolution(ImageFormatDetector.GetScreenDpi(), ImageFormatDetector.GetScreenDpi());
            bitmap.Dispose();
            bitmap = copy;
            useScreenDpi = false;
        }
    }

    public static byte[] CorrectBmpOrientation(byte[] data)
    {
        // Data is returned unchanged when DetectPlatform returns 0, when it is empty, or when its
        // first two bytes are not the BMP signature.
        if (PlatformUtil.DetectPlatform() == 0 || data.Length == 0)
        {
            return data;
        }

        bool isBmp = data[0] == 66 && data[1] == 77;
        if (!isBmp)
        {
            return data;
        }

        // Header fields are read at standard BMP offsets: the pixel data offset at 10 and the info
        // header size at 14. A 12-byte core header keeps the bit count at 24; larger headers keep
        // it at 28.
        uint pixelOffset = BitConverter.ToUInt16(data, 10);
        uint headerSize = BitConverter.ToUInt32(data, 14);
        bool isCoreHeader = headerSize == 12u;
        uint bitCount = BitConverter.ToUInt16(data, isCoreHeader ? 24 : 28);
        // Only 16-bit images are redrawn; every other bit depth is returned untouched.
        if (bitCount == 16u)
        {
            using var source = Image.FromStream(new MemoryStream(data));
            using var copy = (Image)source.Clone();
            using var graphics = ImageFormatDetector.CreateGraphics(copy);
            // The flipped source is drawn over a clone of the unflipped image at positions chosen
            // by the pixel data offset. For offset 54 and width 100 it is drawn at (-94,-1) and
            // then at (6,0). For offsets not listed nothing is drawn, and the clone is re-encoded
            // unchanged.
            source.RotateFlip(RotateFlipType.Rotate180FlipX);
            uint offset = pixelOffset;
            switch (offset)
            {
            case 54u:
                graphics.DrawImage(source, new Point(-(source.Width - 6), -1));
                graphics.DrawImage(source, new Point(6, 0));
                break;
            case 70u:
                graphics.DrawImage(source, new Point(source.Width - 8, 1));
                graphics.DrawImage(source, new Point(-8, 0));
                break;
            case 66u:
                graphics.DrawImage(source, Point.Empty);
                break;
            }

            var output = new MemoryStream();
            WriteBmp(copy, output);
            return output.ToArray();
        }

        return data;
    }

    public ArgbColor[] GetPalette()
    {
        // Copies the palette entries into ArgbColor values in the same order.
        Color[] entries = bitmap.Palette.Entries;
        ArgbColor[] palette = new ArgbColor[entries.Length];
        for (int index = 0; index < entries.Length; index++)
        {
            palette[index] = ArgbColor.FromColor(entries[index]);
        }

        return palette;
    }

    public CryptoContext ToPixelBuffer(bool blackAndWhite, bool invertAlphaMask)
    {
        // Black-and-white output is a packed 1-bit gray buffer from BitmapThresholder and carries
        // no alpha.
        if (blackAndWhite)
        {
            var thresholder = new BitmapThresholder();
            byte[] packed = thresholder.ToPackedBytes(bitmap);
            return new CryptoContext(packed, null, false, PixelKind.Gray, 1);
        }

        BitmapData data = null;
        CryptoContext result;
        try
        {
            PixelFormat format = NormalizePixelFormat(bitmap.PixelFormat);
            // LockBits is asked for the normalized format, so a 48bppRgb or 16bpp bitmap is
            // delivered already converted to 24bppRgb.
            data = bitmap.LockBits(new Rectangle(0, 0, bitmap.Width, bitmap.Height), ImageLockMode.ReadOnly, format);
            switch (ClassifyPixelFormat(format))
            {
            case PixelKind.Rgb:
                result = ReadRgbData(data, invertAlphaMask);
                break;
            case PixelKind.Indexed:
                // Palette flag bit 1 marks a palette whose entries carry alpha.
                bool hasAlpha = (bitmap.Palette.Flags & 1) == 1;
                result = ReadIndexedData(data, hasAlpha);
                break;
            case PixelKind.Gray:
                throw new InvalidOperationException(StringTable.GetString2(-231306430));
            default:
                throw new InvalidOperationException(StringTable.GetString2(-231306447));
            }
        }
        finally
        {
            // Unlocking in finally keeps the bitmap usable when a reader or the format switch
            // throws.
            if (data != null)
            {
                bitmap.UnlockBits(data);
            }
        }
        return result;
    }

    private static PixelFormat NormalizePixelFormat(PixelFormat format)
    {
        // Formats the raw readers can consume pass through unchanged; 16-bit, 48-bit and gray
        // formats map to 24bppRgb, and everything else to 32bppArgb.
        switch (format)
        {
        case PixelFormat.Format24bppRgb:
        case PixelFormat.Format32bppRgb:
        case PixelFormat.Format1bppIndexed:
        case PixelFormat.Format4bppIndexed:
        case PixelFormat.Format8bppIndexed:
        case PixelFormat.Format32bppPArgb:
        case PixelFormat.Format32bppArgb:
            return format;
        case PixelFormat.Format16bppRgb555:
        case PixelFormat.Format16bppRgb565:
        case PixelFormat.Format48bppRgb:
        case PixelFormat.Format16bppGrayScale:
            return PixelFormat.Format24bppRgb;
        default:
            return PixelFormat.Format32bppArgb;
        }
    }

    private static PixelKind ClassifyPixelFormat(PixelFormat format)
    {
        // Throws for any format outside these lists, including the CMYK value, which also makes
        // the size-based constructor throw for such a format.
        switch (format)
        {
        case PixelFormat.Format1bppIndexed:
        case PixelFormat.Format4bppIndexed:
        case PixelFormat.Format8bppIndexed:
            return PixelKind.Indexed;
        case PixelFormat.Format16bppRgb555:
        case PixelFormat.Format16bppRgb565:
        case PixelFormat.Format24bppRgb:
        case PixelFormat.Format32bppRgb:
        case PixelFormat.Format16bppArgb1555:
        case PixelFormat.Format32bppPArgb:
        case PixelFormat.Format48bppRgb:
        case PixelFormat.Format64bppPArgb:
        case PixelFormat.Format32bppArgb:
        case PixelFormat.Format64bppArgb:
            return PixelKind.Rgb;
        case PixelFormat.Format16bppGrayScale:
            return PixelKind.Gray;
        default:
            throw new InvalidOperationException(StringTable.GetString2(-231306476));
        }
    }

    [SecuritySafeCritical]
    private static CryptoContext ReadRgbData(BitmapData data, bool invertAlphaMask)
    {
        // Only 24bppRgb, 32bppRgb, 32bppPArgb and 32bppArgb layouts are read; a negative stride,
        // meaning a bottom-up layout, is rejected.
        PixelFormat pixelFormat = data.PixelFormat;
        if (pixelFormat != PixelFormat.Format24bppRgb && pixelFormat != PixelFormat.Format32bppRgb
            && pixelFormat != PixelFormat.Format32bppPArgb && pixelFormat != PixelFormat.Format32bppArgb)
        {
            throw new InvalidOperationException(StringTable.GetString2(-231306248));
        }

        if (data.Stride < 0)
        {
            throw new InvalidOperationException(StringTable.GetString2(-231306282));
        }

        // Output is 3 bytes per pixel in R,G,B order, swapped from the B,G,R byte order in memory.
        // Alpha goes into a separate plane with one byte per pixel, allocated only when the format
        // has an alpha channel.
        byte[] rgb = new byte[data.Width * data.Height * 3];
        bool hasTransparency;
        long rowAddress;
        int rowIndex, columnIndex;
        byte inverted;
        bool hasAlphaChannel = !((data.PixelFormat & PixelFormat.Alpha) == PixelFormat.Undefined);
        byte[] alpha = new byte[hasAlphaChannel ? data.Width * data.Height : 0];
        hasTransparency = false;
        bool hasColor = false;
        int rgbIndex = 0;
        int alphaIndex = 0;
        // Each row is copied whole by stride, so any padding at the end of a row is skipped by
        // moving to the next stride rather than being read as pixels.
        byte[] row = new byte[data.Stride];
        rowAddress = (long)data.Scan0;
        byte blue, green, red, alphaValue;
        bool skipUnusedByte = data.PixelFormat == PixelFormat.Format32bppRgb;
        for (rowIndex = 0; rowIndex < data.Height; rowIndex++)
        {
            Marshal.Copy(new IntPtr(rowAddress), row, 0, row.Length);
            int offset = 0;
            for (columnIndex = 0; columnIndex < data.Width; columnIndex++)
            {
                blue = row[offset++];
                green = row[offset++];
                red = row[offset++];
                rgb[rgbIndex + 2] = blue;
                rgb[rgbIndex + 1] = green;
                rgb[rgbIndex] = red;
                rgbIndex += 3;
                if (blue > 0 || green > 0 || red > 0)
                {
                    hasColor = true;
                }

                if (hasAlphaChannel)
                {
                    alphaValue = row[offset++];
                    // Any alpha below 255 marks the image as having transparency.
                    if (alphaValue < byte.MaxValue)
                    {
                        hasTransparency = true;
                    }

                    alpha[alphaIndex++] = alphaValue;
                }
                else if (skipUnusedByte)
                {
                    offset++;
                }
            }

            rowAddress += data.Stride;
        }

        if (invertAlphaMask)
        {
            // An image that is fully black but has varying alpha is treated as a mask: each pixel
            // becomes gray 255-alpha, so alpha 0 turns white and alpha 255 turns black, and the
            // alpha plane is dropped.
            if (hasTransparency && !hasColor)
            {
                for (int index = 0; index < alpha.Length; index++)
                {
                    inverted = (byte)(alpha[index] ^ 255);
                    rgb[index * 3] = inverted;
                    rgb[index * 3 + 1] = inverted;
                    rgb[index * 3 + 2] = inverted;
                }

                alpha = DataConversionHelper.GetEmptyBytes();
                hasTransparency = false;
            }
        }

        return new CryptoContext(rgb, alpha, hasTransparency, PixelKind.Rgb, 8);
    }

    [SecuritySafeCritical]
    private static CryptoContext ReadIndexedData(BitmapData data, bool hasAlpha)
    {
        int bitsPerPixel;
        switch (data.PixelFormat)
        {
        case PixelFormat.Format1bppIndexed:
            bitsPerPixel = 1;
            break;
        case PixelFormat.Format4bppIndexed:
            bitsPerPixel = 4;
            break;
        case PixelFormat.Format8bppIndexed:
            bitsPerPixel = 8;
            break;
        default:
            throw new InvalidOperationException(StringTable.GetString2(-231306248));
        }

        if (data.Stride < 0)
        {
            throw new InvalidOperationException(StringTable.GetString2(-231306282));
        }

        // Rows are packed without stride padding, at width*bits/8 bytes rounded up: width 10 gives
        // 5 bytes at 4 bpp and 2 bytes at 1 bpp.
        int rowBytes = (int)Math.Ceiling((double)data.Width * bitsPerPixel / 8);
        byte[] pixels = new byte[rowBytes * data.Height];
        byte[] alpha = new byte[hasAlpha ? data.Width * data.Height : 0];

        int offset = 0;
        long address = (long)data.Scan0;
        for (int rowIndex = 0; rowIndex < data.Height; rowIndex++)
        {
            Marshal.Copy(new IntPtr(address), pixels, offset, rowBytes);
            offset += rowBytes;
            address += data.Stride;
        }

        return new CryptoContext(pixels, alpha, false, PixelKind.Indexed, bitsPerPixel);
    }

    public static Image LoadImage(Stream stream)
    {
        return Image.FromStream(stream);
    }

    private static void WritePngWithResolution(Stream source, Stream destination, double horizontalDpi, double verticalDpi)
    {
        // Reads the buffered PNG from the start and copies the 8-byte signature and then each
        // chunk unchanged, original CRC included.
        source.Position = 0L;
        var reader = new EndianReader(source);
        var writer = new BlockWriter2(destination);
        var signature = reader.ReadBytes(8);
        writer.abdm(signature, 0, 8);
        bool hasPhysChunk = false;
        uint length;
        string chunkType;
        byte[] typeBytes;
        do
        {
            length = reader.ReadUInt();
            typeBytes = reader.ReadBytes(4);
            var chunkData = reader.ReadBytes((int)length);
            uint crc = reader.ReadUInt();
            chunkType = System.Text.Encoding.ASCII.GetString(typeBytes);
            // Records whether a resolution chunk already exists, so none is added in front of the
            // chosen later chunk.
            if (chunkType == StringTable.GetString2(-231305951))
            {
                hasPhysChunk = true;
            }

            if (chunkType == StringTable.GetString2(-231306350) && !hasPhysChunk)
            {
                // The inserted chunk has a 9-byte payload: two 4-byte densities and a unit byte of
                // 1 (metre). A CRC over the chunk type and payload follows.
                uint physX = System.Convert.ToUInt32(Math.Round(horizontalDpi / 0.0254));
                // At 96 dpi: 96 / 0.0254 = 3779.53, rounded to 3780 pixels per metre. The CRC
                // buffer lays each density out high byte first after the 4 type bytes, 13 bytes in
                // all.
                uint physY = System.Convert.ToUInt32(Math.Round(verticalDpi / 0.0254));
                byte[] physBytes = new byte[13] { 112, 72, 89, 115, (byte)(physX >> 24), (byte)(physX >> 16), (byte)(physX >> 8), (byte)physX, (byte)(physY >> 24), (byte)(physY >> 16), (byte)(physY >> 8), (byte)physY, 1 };
                writer.abdm(9u);
                writer.abdm(new byte[4] { 112, 72, 89, 115 }, 0, 4);
                writer.abdm(physX);
                writer.abdm(physY);
                writer.abdm((byte)1);
                Crc32 physCrc = new Crc32();
                physCrc.UpdateCrc(physBytes, 0, physBytes.Length);
                writer.abdm((uint)physCrc.GetCrcValue());
                hasPhysChunk = true;
            }

            writer.abdm(length);
            writer.abdm(typeBytes, 0, 4);
            writer.abdm(chunkData, 0, (int)length);
            writer.abdm(crc);
        } while (!(chunkType == StringTable.GetString2(-231368529)));

        writer.abdn();
    }

    private void ConvertTo24bppRgb()
    {
        // The image is drawn onto a new 24bpp image at the same size and resolution; its bitmap is
        // then taken over and the temporary wrapper's field is nulled so it no longer refers to
        // it.
        PixelImage converted = new PixelImage(GetWidth(), GetHeight(), GetHorizontalResolution(), GetVerticalResolution(), PixelFormat.Format24bppRgb);
        Rectangle bounds = GetBounds();
        DrawRegionOnto(bounds, converted, bounds);
        bitmap.Dispose();
        bitmap = converted.bitmap;
        converted.bitmap = null;
    }

    public void ApplyColorPredicate(ColorRange range)
    {
        // Builds a 32bppArgb mask pixel by pixel: colors inside the range become fully transparent
        // and all others opaque black, and the mask then replaces the bitmap.
        Color transparent = Color.FromArgb(0, 0, 0, 0);
        Color black = Color.Black;
        var mask = new PixelImage(GetWidth(), GetHeight(), GetHorizontalResolution(), GetVerticalResolution(), PixelFormat.Format32bppArgb);
        for (int x = 0; x < bitmap.Width; x++)
        {
            for (int y = 0; y < bitmap.Height; y++)
            {
                ArgbColor color = ArgbColor.FromColor(bitmap.GetPixel(x, y));
                mask.bitmap.SetPixel(x, y, range.Contains(color) ? transparent : black);
            }
        }

        bitmap.Dispose();
        bitmap = mask.bitmap;
        mask.bitmap = null;
    }

    public void ApplyAdjustment(Anchor adjustment)
    {
        // Oversized images are left unchanged.
        if (ImageFormatDetector.IsOversized(bitmap.Width, bitmap.Height))
        {
            return;
        }

        // Threshold applies contrast and brightness first so that it cuts the adjusted values; the
        // other filters run first and contrast and brightness follow. GetY supplies contrast and
        // GetX supplies brightness.
        bool isThreshold = adjustment.GetMode() == ColorFilterKind.Threshold;
        Bitmap adjusted;
        if (isThreshold)
        {
            adjusted = ApplyContrastBrightness(bitmap, adjustment.GetY(), adjustment.GetX());
            bitmap = ApplyColorFilter(adjusted, adjustment.GetMode());
        }
        else
        {
            Bitmap filtered = ApplyColorFilter(bitmap, adjustment.GetMode());
            bitmap = ApplyContrastBrightness(filtered, adjustment.GetY(), adjustment.GetX());
        }
    }

    private static Bitmap ApplyColorFilter(Bitmap source, ColorFilterKind filter)
    {
        ColorFilterKind kind = filter;
        switch (kind)
        {
        // None returns the same bitmap instance, so nothing is disposed.
        case ColorFilterKind.None:
            return source;
        case ColorFilterKind.Threshold:
            var thresholdAttributes = new ImageAttributes();
            thresholdAttributes.SetColorMatrix(CreateGrayScaleMatrix());
            // Threshold converts to gray first, then cuts each channel at 0.5.
            thresholdAttributes.SetThreshold(0.5f);
            return ApplyAttributes(source, thresholdAttributes);
        case ColorFilterKind.GrayScale:
            var grayAttributes = new ImageAttributes();
            grayAttributes.SetColorMatrix(CreateGrayScaleMatrix());
            return ApplyAttributes(source, grayAttributes);
        default:
            throw new InvalidOperationException(StringTable.GetString2(-231305485));
        }
    }

    private static Bitmap ApplyContrastBrightness(Bitmap source, float contrast, float brightness)
    {
        // When both values are at their midpoint the matrix would be identity, so the source is
        // returned as is.
        if (Anchor.IsHalfY(brightness) && Anchor.IsHalfX(contrast))
        {
            return source;
        }

        ImageAttributes attributes = new ImageAttributes();
        attributes.SetColorMatrix(CreateContrastBrightnessMatrix(contrast, brightness));
        return ApplyAttributes(source, attributes);
    }

    private static Bitmap ApplyAttributes(Bitmap source, ImageAttributes attributes)
    {
        // Draws through the attributes into a new Bitmap of the default 32bppArgb format with the
        // source resolution, then disposes the source, so callers must not use the source
        // afterwards.
        var result = new Bitmap(source.Width, source.Height);
        result.SetResolution(source.HorizontalResolution, source.VerticalResolution);
        using (Graphics graphics = ImageFormatDetector.CreateGraphics(result))
        {
            graphics.DrawImage(source, new Rectangle(0, 0, source.Width, source.Height), 0, 0, source.Width, source.Height, GraphicsUnit.Pixel, attributes);
        }
        source.Dispose();
        return result;
    }

    private static ColorMatrix CreateContrastBrightnessMatrix(float contrast, float brightness)
    {
        float slope;
        // Contrast below 0.5 scales linearly, so 0.25 gives slope 0.5; above 0.99 the slope is
        // fixed at 500. In between, 1.1*tan(pi*(c-0.5))+1 is used, capped at 500: 0.5 gives 1 and
        // 0.75 gives 2.1.
        if (contrast < 0.5f)
        {
            slope = 2f * contrast;
        }
        else if (contrast > 0.99f)
        {
            slope = 500f;
        }
        else
        {
            slope = Math.Min((float)(1.1f * (float)Math.Tan(Math.PI * (contrast - 0.5f))) + 1f, 500f);
        }

        // Brightness shifts every color channel by slope*(b-1)+b: slope 1 with b 0.5 gives offset
        // 0, the identity; slope 2.1 with b 0.5 gives -0.55.
        float offset = slope * (brightness - 1f) + brightness;
        float[][] matrix = new float[5][]
        {
            new float[5] { slope, 0f, 0f, 0f, 0f },
            new float[5] { 0f, slope, 0f, 0f, 0f },
            new float[5] { 0f, 0f, slope, 0f, 0f },
            new float[5] { 0f, 0f, 0f, 1f, 0f },
            new float[5] { offset, offset, offset, 0f, 1f }
        };
        return new ColorMatrix(matrix);
    }

    private static ColorMatrix CreateGrayScaleMatrix()
    {
        // ColorMatrix rows are input channels, so each output color receives 0.3R+0.59G+0.11B, and
        // the weights sum to 1 so white stays white. The last row adds 0.001 to every output
        // component.
        float[][] matrix = new float[5][]
        {
            new float[5] { 0.3f, 0.3f, 0.3f, 0f, 0f },
            new float[5] { 0.59f, 0.59f, 0.59f, 0f, 0f },
            new float[5] { 0.11f, 0.11f, 0.11f, 0f, 0f },
            new float[5] { 0f, 0f, 0f, 1f, 0f },
            new float[5] { 0.001f, 0.001f, 0.001f, 0.001f, 0.001f }
        };
        return new ColorMatrix(matrix);
    }

    private static ImageFormat2 FromRawFormat(ImageFormat format)
    {
        // Compares by format GUID; bitmaps not decoded from a file, whose RawFormat is MemoryBmp,
        // and any unlisted format map to Unknown.
        if (format.Equals(ImageFormat.Jpeg))
        {
            return ImageFormat2.Jpeg;
        }

        if (format.Equals(ImageFormat.Png))
        {
            return ImageFormat2.Png;
        }

        if (format.Equals(ImageFormat.Emf))
        {
            return ImageFormat2.Emf;
        }

        if (format.Equals(ImageFormat.Wmf))
        {
            return ImageFormat2.Wmf;
        }

        if (format.Equals(ImageFormat.Bmp))
        {
            return ImageFormat2.Bmp;
        }

        if (format.Equals(ImageFormat.Gif))
        {
            return ImageFormat2.Gif;
        }

        if (format.Equals(ImageFormat.Tiff))
        {
            return ImageFormat2.Tiff;
        }

        return ImageFormat2.Unknown;
    }
}
