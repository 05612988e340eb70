/*
 * Sniffs image bytes to choose an ImageType, reads the size and resolution for that type, and maps
 * types to GDI+ ImageFormat values, name strings and extensions. LoadImage ties these together: it
 * reads the whole stream, types it by signature and then by file extension, and as a last resort
 * re-encodes it to PNG through GDI+. It writes type, scaled size and resolution into a
 * caller-supplied int array. Other routines rasterize EMF and WMF to PNG at the current DPI, and
 * walk JPEG segments and TIFF directories for the value of tag 274.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Aspose.Cells;
using ImageType = Aspose.Cells.Drawing.ImageType;

internal sealed class ImageLoader
{
    /// <summary>
    /// Null or empty text gives false. Otherwise the text must start with one fixed string and
    /// contain another one anywhere.
    /// </summary>
    internal static bool IsSvgString(string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return false;
        }
        if (text.StartsWith(StringTable.xjd(-301418863)) && text.IndexOf(StringTable.xjd(-301418880)) > -1)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Bytes that match no signature reach the default branch and report 96 by 96 at 96 dpi.
    /// </summary>
    public static ImageMetrics LoadImageInfo(byte[] data)
    {
        return GetImageInfo(data, DetectImageType(data));
    }

    /// <summary>
    /// Each type reads its own header layout, and types without a reader here fall to the 96 by 96,
    /// 96 dpi default.
    /// </summary>
    public static ImageMetrics GetImageInfo(byte[] data, ImageType type)
    {
        switch (type)
        {
            case ImageType.Wmf:
                return ImageFormatHelper.ReadImageMetrics(data);
            case ImageType.Emf:
                return ImageFormatHelper.ReadPlaceableMetrics(data);
            case ImageType.Pict:
                return ImageFormatHelper.ReadRectMetrics(data);
            case ImageType.Bmp:
                return ImageFormatHelper.ReadDibMetrics(data);
            case ImageType.Png:
                return ImageFormatHelper.ReadPngMetrics(data);
            case ImageType.Jpeg:
                return ImageFormatHelper.ReadJpegMetrics(data);
            case ImageType.Gif:
                return ImageFormatHelper.ReadGifMetrics(data);
            case ImageType.WebP:
                return ReadWebPInfo(data);
            case ImageType.Tiff:
                return ReadGdiImageInfo(data);
            default:
                return ImageMetrics.aojw(96, 96, 96d, 96d);
        }
    }

    /// <summary>
    /// Any GDI+ decoding error is swallowed and the default returned. The metrics are copied out
    /// before the image is disposed, while its source stream is still open.
    /// </summary>
    public static ImageMetrics ReadGdiImageInfo(byte[] data)
    {
        try
        {
            using (MemoryStream stream = new MemoryStream(data))
            {
                Image image = Image.FromStream(stream);
                ImageMetrics metrics = ImageMetrics.aojw(image.Width, image.Height, image.HorizontalResolution, image.VerticalResolution);
                image.Dispose();
                return metrics;
            }
        }
        catch
        {
            return ImageMetrics.aojw(96, 96, 96d, 96d);
        }
    }

    /// <summary>
    /// The byte at index 15 picks one of three layouts; any other value keeps 96 by 96. Resolution
    /// is always 96, and reads reach index 29.
    /// </summary>
    public static ImageMetrics ReadWebPInfo(byte[] data)
    {
        int width = 96;
        int height = 96;
        if (data[15] == 32)
        {
            // These are 14-bit little-endian fields, with the mask 63 dropping the top two bits of
            // the high byte; bytes 144 and 1 give 400.
            width = data[26] | (data[27] & 63) << 8;
            height = data[28] | (data[29] & 63) << 8;
        }
        else if (data[15] == 88)
        {
            // These are 24-bit little-endian fields stored as size minus one, hence the
            // increments: bytes 31, 3, 0 give 799 + 1 = 800.
            width = data[24] & 255 | (data[25] & 255) << 8 | (data[26] & 255) << 16;
            height = data[27] & 255 | (data[28] & 255) << 8 | (data[29] & 255) << 16;
            width++;
            height++;
        }
        else if (data[15] == 76)
        {
            // Both 14-bit fields are packed into bytes 21 to 24. Width uses byte 21 and the low 6
            // bits of byte 22. Height uses the top 2 bits of byte 22, byte 23 and the low 4 bits
            // of byte 24. Each is stored minus one.
            width = data[21] & 255 | (data[22] & 63) << 8;
            height = data[22] >> 6 & 3 | (data[23] & 255) << 2 | (data[24] & 15) << 10;
            width++;
            height++;
        }
        return ImageMetrics.aojw(width, height, 96d, 96d);
    }

    /// <summary>
    /// Reads at most 64 bytes into a zeroed buffer, so a short stream leaves trailing zeros. It
    /// rewinds before and after, so the stream must be seekable.
    /// </summary>
    public static ImageType DetectImageTypeFromStream(Stream stream)
    {
        stream.Position = 0L;
        byte[] header = new byte[64];
        stream.Read(header, 0, header.Length);
        stream.Position = 0L;
        return DetectImageType(header);
    }

    /// <summary>
    /// Checks run in a fixed order and the first match wins, so an earlier signature takes
    /// precedence over any later one that would also match. Null gives Unknown.
    /// </summary>
    public static ImageType DetectImageType(byte[] data)
    {
        if (data == null)
        {
            return ImageType.Unknown;
        }
        if (ImageFormatHelper.IsWmf(data))
        {
            return ImageType.Wmf;
        }
        if (ImageFormatHelper.IsPlaceableWmf(data))
        {
            return ImageType.Wmf;
        }
        if (ImageFormatHelper.IsEmf(data))
        {
            return ImageType.Emf;
        }
        if (ImageFormatHelper.IsJpeg(data))
        {
            return ImageType.Jpeg;
        }
        if (ImageFormatHelper.IsPng(data))
        {
            return ImageType.Png;
        }
        if (ImageFormatHelper.IsBmp(data))
        {
            return ImageType.Bmp;
        }
        if (ImageFormatHelper.IsIcon(data))
        {
            return ImageType.Pict;
        }
        if (ImageFormatHelper.IsGif(data))
        {
            return ImageType.Gif;
        }
        if (ImageFormatHelper.IsTiff(data))
        {
            return ImageType.Tiff;
        }
        if (IsWebP(data))
        {
            return ImageType.WebP;
        }
        if (IsVclMetafile(data))
        {
            return ImageType.Svm;
        }
        if (data.Length >= 8)
        using (MemoryStream stream = new MemoryStream(data))
        {
            BinaryReader reader = new BinaryReader(stream);
            // Skipped for data shorter than 8 bytes; the reader is moved back so the detection
            // sees the stream from the start.
            long signature = reader.ReadInt64();
            stream.Seek(-8L, SeekOrigin.Current);
            // Only results 6 and 7 return from here; any other result falls through to the last
            // check.
            switch (SheetHelpers.DetectFormat(stream, reader, signature))
            {
                case 6:
                    return ImageType.Svg;
                case 7:
                    return ImageType.Svm;
            }
        }
        if (ImageFormatHelper.IsPdf(data))
        {
            return ImageType.Gltf;
        }
        return ImageType.Unknown;
    }

    /// <summary>
    /// Needs more than six bytes, so a six-byte array that matches the prefix is still rejected.
    /// </summary>
    public static bool IsVclMetafile(byte[] data)
    {
        if (data.Length > 6 && data[0] == 86 && data[1] == 67 && data[2] == 76 && data[3] == 77 && data[4] == 84 && data[5] == 70)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Needs more than 16 bytes and compares two fixed four-byte tags at offsets 0 and 8; bytes 4
    /// to 7 are not checked.
    /// </summary>
    public static bool IsWebP(byte[] data)
    {
        if (data.Length > 16 && data[0] == 82 && data[1] == 73 && data[2] == 70 && data[3] == 70 && data[8] == 87 && data[9] == 69 && data[10] == 66 && data[11] == 80)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Trailing bytes 10 and 13 are skipped from the end, and the six bytes before them are then
    /// compared backwards against a fixed sequence. Arrays of 12 bytes or fewer give false.
    /// </summary>
    public static bool EndsWithSvgTag(byte[] data)
    {
        if (data.Length > 12)
        {
            int index = data.Length - 1;
            while (data[index] == 10 || data[index] == 13)
            {
                index--;
            }
            if (data[index] == 62 && data[index - 1] == 103 && data[index - 2] == 118 && data[index - 3] == 115 && data[index - 4] == 47 && data[index - 5] == 60)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// ImageFormat.Equals compares format GUIDs, and any format not listed falls back to Png.
    /// </summary>
    public static ImageType TypeFromImageFormat(ImageFormat format)
    {
        if (format.Equals(ImageFormat.Jpeg))
        {
            return ImageType.Jpeg;
        }
        if (format.Equals(ImageFormat.Png))
        {
            return ImageType.Png;
        }
        if (format.Equals(ImageFormat.Emf))
        {
            return ImageType.Emf;
        }
        if (format.Equals(ImageFormat.Wmf))
        {
            return ImageType.Wmf;
        }
        if (format.Equals(ImageFormat.Bmp))
        {
            return ImageType.Bmp;
        }
        if (format.Equals(ImageFormat.Gif))
        {
            return ImageType.Gif;
        }
        if (format.Equals(ImageFormat.Tiff))
        {
            return ImageType.Tiff;
        }
        if (format.Equals(ImageFormat.Icon))
        {
            return ImageType.Svg;
        }
        return ImageType.Png;
    }

    /// <summary>
    /// Emf and OfficeCompatibleEmf share one format, and types without a counterpart throw
    /// InvalidOperationException. For every other listed type, TypeFromImageFormat maps the result
    /// back to the same type.
    /// </summary>
    public static ImageFormat ToImageFormat(ImageType type)
    {
        switch (type)
        {
            case ImageType.Wmf:
                return ImageFormat.Wmf;
            case ImageType.Emf:
            case ImageType.OfficeCompatibleEmf:
                return ImageFormat.Emf;
            case ImageType.Bmp:
                return ImageFormat.Bmp;
            case ImageType.Png:
                return ImageFormat.Png;
            case ImageType.Jpeg:
                return ImageFormat.Jpeg;
            case ImageType.Gif:
                return ImageFormat.Gif;
            case ImageType.Tiff:
                return ImageFormat.Tiff;
            case ImageType.Svg:
                return ImageFormat.Icon;
            default:
                throw new InvalidOperationException(StringTable.xjd(-301418765));
        }
    }

    /// <summary>
    /// Data that already starts with bytes 66 and 77 comes back as is. Anything else is converted
    /// as DIB data, and a failed conversion also returns the input unchanged.
    /// </summary>
    [BoolFlag(false)]
    public static byte[] ToBitmapBytes(byte[] data)
    {
        if (data[0] == 66 && data[1] == 77)
        {
            return data;
        }
        try
        {
            return ImageFormatHelper.ConvertDibToBmp(data);
        }
        catch
        {
            return data;
        }
    }

    /// <summary>
    /// Types that are not listed get the Bmp name. ParseImageType compares against these same
    /// strings but has no case for the Svm or Gltf names.
    /// </summary>
    public static string GetImageTypeName(ImageType type)
    {
        switch (type)
        {
            case ImageType.Bmp:
                return StringTable.xjd(-301357801);
            case ImageType.Emf:
                return StringTable.xjd(-301418786);
            case ImageType.Jpeg:
                return StringTable.xjd(-301357706);
            case ImageType.Png:
                return StringTable.xjd(-301357779);
            case ImageType.Wmf:
                return StringTable.xjd(-301418805);
            case ImageType.Pict:
                return StringTable.xjd(-301418816);
            case ImageType.Gif:
                return StringTable.xjd(-301357812);
            case ImageType.Tiff:
                return StringTable.xjd(-301418948);
            case ImageType.Svg:
                return StringTable.xjd(-301372312);
            case ImageType.Svm:
                return StringTable.xjd(-301418967);
            case ImageType.Gltf:
                return StringTable.xjd(-301418970);
            case ImageType.WebP:
                return StringTable.xjd(-301418989);
            default:
                return StringTable.xjd(-301357801);
        }
    }

    public static ImageType ParseImageType(string extension)
    {
        if (extension == null)
        {
            return ImageType.Unknown;
        }
        // ToLowerInvariant does not depend on the current culture.
        string lower = extension.ToLowerInvariant();
        if (lower == StringTable.xjd(-301357801))
        {
            return ImageType.Bmp;
        }
        if (lower == StringTable.xjd(-301418786))
        {
            return ImageType.Emf;
        }
        // Jpeg and Tiff each accept two strings, one of which is the name GetImageTypeName
        // returns.
        if (lower == StringTable.xjd(-301357798) || lower == StringTable.xjd(-301357706))
        {
            return ImageType.Jpeg;
        }
        if (lower == StringTable.xjd(-301357779))
        {
            return ImageType.Png;
        }
        if (lower == StringTable.xjd(-301418805))
        {
            return ImageType.Wmf;
        }
        if (lower == StringTable.xjd(-301418816))
        {
            return ImageType.Pict;
        }
        if (lower == StringTable.xjd(-301357812))
        {
            return ImageType.Gif;
        }
        if (lower == StringTable.xjd(-301418948) || lower == StringTable.xjd(-301418993))
        {
            return ImageType.Tiff;
        }
        if (lower == StringTable.xjd(-301372312))
        {
            return ImageType.Svg;
        }
        if (lower == StringTable.xjd(-301418989))
        {
            return ImageType.WebP;
        }
        return ImageType.Unknown;
    }

    /// <summary>
    /// Decodes any GDI+-readable stream, saves it as PNG and measures the PNG. info gets 6 at index
    /// 0, width and height scaled from 72 to dpi at 1 and 2, aokd at 3, and at 4 a flag set when
    /// aokd isn't 96. Any failure returns null and may leave info partly written.
    /// </summary>
    [BoolFlag(false)]
    internal static byte[] ConvertToPng(Stream stream, int dpi, int secondaryDpi, int[] info)
    {
        try
        {
            using (MemoryStream output = new MemoryStream())
            {
                using (Image image = Image.FromStream(stream))
                {
                    image.Save(output, ImageFormat.Png);
                }
                // ToArray ignores Position; the rewind lets ReadPngChunkMetrics start at the first
                // byte.
                output.Position = 0L;
                byte[] bytes = output.ToArray();
                info[0] = 6;
                ImageMetrics metrics = ImageFormatHelper.ReadPngChunkMetrics(output);
                double size = Math.Abs(metrics.aokf());
                // Width rounds half up: 100 at dpi 96 gives 133.3 + 0.5 → 133, and 101 gives 134.7
                // + 0.5 → 135. Height, two lines down, is truncated instead.
                info[1] = (int)(size * dpi / 72d + 0.5);
                size = Math.Abs(metrics.aokg());
                info[2] = (int)(size * dpi / 72d);
                info[3] = (int)metrics.aokd();
                info[4] = info[3] != 96 ? 1 : 0;
                return bytes;
            }
        }
        catch
        {
        }
        return null;
    }

    /// <summary>
    /// info needs room for five ints. The PNG bytes are returned only when neither the signature
    /// nor the extension gives a type. Otherwise info is filled, the stream is repositioned and
    /// null is returned, so null alone does not mean failure. Any exception in the first stage also
    /// gives null.
    /// </summary>
    [BoolFlag(false)]
    internal static byte[] LoadImage(string fileName, Stream stream, int dpi, int secondaryDpi, int[] info)
    {
        info[0] = 0;
        byte[] data = null;
        try
        {
            data = new byte[(int)stream.Length];
            stream.Read(data, 0, data.Length);
            ImageType type = DetectImageType(data);
            // Metrics are taken from the signature-detected type, so a type found only from the
            // extension keeps the 96 default sizes.
            ImageMetrics metrics = GetImageInfo(data, type);
            if (type == ImageType.Unknown && !string.IsNullOrEmpty(fileName))
            {
                type = ParseImageType(ExtensionParser.amcb(fileName));
            }
            // If re-encoding fails, data becomes null and the method goes on with type Unknown.
            if (type == ImageType.Unknown)
            {
                // The stream has already been read to its end here, so it is rewound before
                // Image.FromStream reads it.
                stream.Position = 0L;
                data = ConvertToPng(stream, dpi, secondaryDpi, info);
                if (data != null)
                {
                    return data;
                }
            }
            info[0] = (int)type;
            double heightRounding = 0.5;
            // EMF heights round up from a fraction of 0.1. Height 100 at dpi 96 is 133.3, which
            // gives 133 with 0.5 but 134 with 0.9.
            if (type == ImageType.Emf)
            {
                heightRounding = 0.9;
            }
            double size = Math.Abs(metrics.aokf());
            info[1] = (int)(size * dpi / 72d + 0.5);
            size = Math.Abs(metrics.aokg());
            info[2] = (int)(size * dpi / 72d + heightRounding);
            info[3] = (int)metrics.aokd();
            info[4] = info[3] != 96 ? 1 : 0;
        }
        catch (Exception)
        {
            return null;
        }
        try
        {
            // Non-seekable streams are left where they are, and seek errors are swallowed. When
            // info[0] is 3, the stream skips 22 bytes if data is null or if its first four bytes,
            // read as an int in machine byte order, equal a fixed value. Data shorter than four
            // bytes makes BitConverter throw, so the position stays at the end of the read.
            if (stream.CanSeek)
            {
                if (info[0] == 3)
                {
                    if (data != null)
                    {
                        if (BitConverter.ToInt32(data, 0) == -1698247209)
                        {
                            stream.Seek(22L, SeekOrigin.Begin);
                        }
                        else
                        {
                            stream.Seek(0L, SeekOrigin.Begin);
                        }
                    }
                    else
                    {
                        stream.Seek(22L, SeekOrigin.Begin);
                    }
                }
                else
                {
                    stream.Seek(0L, SeekOrigin.Begin);
                }
            }
        }
        catch (Exception)
        {
        }
        return null;
    }

    /// <summary>
    /// Multiplying as long keeps the product from overflowing int. Any product of at least
    /// int.MaxValue throws: 46341 × 46341 = 2147488281 fails, while 46340 × 46340 = 2147395600
    /// passes.
    /// </summary>
    public static void CheckImageSize(int width, int height)
    {
        if ((long)width * (long)height >= 2147483647L)
        {
            throw new CellsException(ExceptionType.InvalidData, StringTable.xjd(-301418885) + NumberFormatter.aped(width) + StringTable.xjd(-301418908) + NumberFormatter.aped(height) + StringTable.xjd(-301418923));
        }
    }

    /// <summary>
    /// True only for EMF or WMF, and then only when CellsHelper.IsCloudPlatform is set.
    /// </summary>
    internal static bool RequiresCloudMetafileRendering(ImageType type)
    {
        if (type != ImageType.Emf && type != ImageType.Wmf)
        {
            return false;
        }
        if (CellsHelper.IsCloudPlatform)
        {
            return true;
        }
        return false;
    }

    internal static byte[] NormalizeMetafile(byte[] data)
    {
        return RasterizeMetafile(data, DetectImageType(data));
    }

    /// <summary>
    /// Other types come back as the same array. The pixel size is the metric size times
    /// DpiHelper.GetDpi() over 72, truncated and raised to at least 1. It is then divided by
    /// GetScaleFactor's power of two, so both sides shrink together and keep their ratio.
    /// </summary>
    internal static byte[] RasterizeMetafile(byte[] data, ImageType type)
    {
        if (type != ImageType.Emf && type != ImageType.Wmf)
        {
            return data;
        }
        ImageMetrics metrics = GetImageInfo(data, type);
        int width = (int)(metrics.aokf() * DpiHelper.GetDpi() / 72d);
        if (width <= 0)
        {
            width = 1;
        }
        int height = (int)(metrics.aokg() * DpiHelper.GetDpi() / 72d);
        if (height <= 0)
        {
            height = 1;
        }
        float scale = GetScaleFactor((float)width, (float)height);
        return ImageFormatHelper.RenderToPngBytes(data, (int)(width / scale), (int)(height / scale));
    }

    /// <summary>
    /// Halving starts only once a side exceeds 10000, and goes on until both sides are at most
    /// 5000. Example: 12000 by 800 becomes 6000 by 400 and then 3000 by 200, returning 4. Sides of
    /// up to 10000 return 1.
    /// </summary>
    private static float GetScaleFactor(float width, float height)
    {
        float maxSize = 10000f;
        float targetSize = 5000f;
        float scale = 1f;
        if (width > maxSize || height > maxSize)
        {
            while (width > targetSize || height > targetSize)
            {
                width /= 2f;
                height /= 2f;
                scale *= 2f;
            }
        }
        return scale;
    }

    /// <summary>
    /// Null or empty input and any rendering exception give null. The request places the data at
    /// the origin in a 100 by 100 box.
    /// </summary>
    internal static byte[] RenderImageBytes(byte[] data)
    {
        if (data == null || data.Length == 0)
        {
            return null;
        }
        try
        {
            PageRenderer2 renderer = new PageRenderer2(new DefaultRenderHandler());
            RenderRequest request = new RenderRequest(new PointF(0f, 0f), new SizeF(100f, 100f), data);
            return renderer.Render(request);
        }
        catch
        {
            return null;
        }
    }

    /// <summary>
    /// JPEG is searched for an embedded TIFF header, and TIFF is read from offset 0. Every other
    /// format gives -1.
    /// </summary>
    internal static int GetExifOrientation(ImageSource2 source)
    {
        if (source.Format == ImageType.Jpeg)
        {
            return ParseJpegExifOrientation(source.GetPayload());
        }
        if (source.Format == ImageType.Tiff)
        {
            return ParseTiffOrientation(source.GetPayload(), 0);
        }
        return -1;
    }

    /// <summary>
    /// The data must begin with bytes 255 and 216. Each segment is a 255 byte, a marker byte and a
    /// big-endian length that counts its own two bytes. In a marker 225 segment whose payload
    /// starts with four fixed bytes, a six-byte header is skipped. For 255 216 255 225 at the
    /// start, the TIFF data then begins at offset 12.
    /// </summary>
    internal static int ParseJpegExifOrientation(byte[] data)
    {
        if (data == null || data.Length < 4)
        {
            return -1;
        }
        int offset = 0;
        if (data[offset++] != 255 || data[offset++] != 216)
        {
            return -1;
        }
        while (offset < data.Length)
        {
            if (data[offset++] != 255)
            {
                return -1;
            }
            if (offset >= data.Length)
            {
                return -1;
            }
            if (data[offset++] == 225)
            {
                if (offset + 2 > data.Length)
                {
                    return -1;
                }
                int length = ReadUInt16BigEndian(data, offset);
                // A length below 2 would move offset backwards or leave it inside the length
                // field, so it ends the search.
                if (length < 2)
                {
                    return -1;
                }
                offset += 2;
                if (offset + 6 <= data.Length && data[offset] == 69 && data[offset + 1] == 120 && data[offset + 2] == 105 && data[offset + 3] == 102)
                {
                    offset += 6;
                    return ParseTiffOrientation(data, offset);
                }
                // offset is already past the two length bytes, hence length - 2.
                offset += length - 2;
            }
            else
            {
                if (offset + 2 > data.Length)
                {
                    return -1;
                }
                int length = ReadUInt16BigEndian(data, offset);
                if (length < 2)
                {
                    return -1;
                }
                offset += length;
            }
        }
        return -1;
    }

    /// <summary>
    /// A first byte of 73 means little-endian; anything else is read big-endian. The directory
    /// offset is relative to start and kept as long, so a huge value fails the bounds check instead
    /// of overflowing. Entries are 12 bytes; the first entry tagged 274 gives its 16-bit value at
    /// +8. Example: start 12 and offset 8 put the count at 20 and the entries at 22, 34 and so on.
    /// </summary>
    internal static int ParseTiffOrientation(byte[] data, int start)
    {
        if (data == null || start < 0 || (long)start + 8 > data.Length)
        {
            return -1;
        }
        bool littleEndian = data[start] == 73;
        long ifdOffset = ReadUInt32(data, start + 4, littleEndian);
        long ifdPosition = start + ifdOffset;
        if (ifdPosition + 2 > data.Length)
        {
            return -1;
        }
        int ifdStart = (int)ifdPosition;
        int entryCount = ReadUInt16(data, ifdStart, littleEndian);
        int entriesStart = ifdStart + 2;
        for (int i = 0; i < entryCount; i++)
        {
            int entry = entriesStart + i * 12;
            if ((long)entry + 10 > data.Length)
            {
                return -1;
            }
            if (ReadUInt16(data, entry, littleEndian) == 274)
            {
                return ReadUInt16(data, entry + 8, littleEndian);
            }
        }
        return -1;
    }

    private static int ReadUInt16BigEndian(byte[] data, int offset)
    {
        return data[offset] << 8 | data[offset + 1];
    }

    private static int ReadUInt16(byte[] data, int offset, bool littleEndian)
    {
        if (littleEndian)
        {
            return data[offset] | data[offset + 1] << 8;
        }
        return data[offset] << 8 | data[offset + 1];
    }

    /// <summary>
    /// Bytes are widened to long before shifting, so a top byte of 128 with the rest zero gives
    /// 2147483648 rather than a negative int.
    /// </summary>
    private static long ReadUInt32(byte[] data, int offset, bool littleEndian)
    {
        if (littleEndian)
        {
            return data[offset] | (long)data[offset + 1] << 8 | (long)data[offset + 2] << 16 | (long)data[offset + 3] << 24;
        }
        return (long)data[offset] << 24 | (long)data[offset + 1] << 16 | (long)data[offset + 2] << 8 | data[offset + 3];
    }
}
