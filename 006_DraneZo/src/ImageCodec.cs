/*
 * Identifies image data by its leading bytes, reads pixel size and resolution format by format,
 * re-encodes images through System.Drawing, and writes BMP and WMF byte blobs by hand. Sizes flow
 * through ReadSize, which passes DetectImageKind's result to ReadSizeByKind, which then picks one
 * per-format reader. The JPEG reader walks markers and hands three marker kinds to
 * TryReadResolution. Each of that method's segment readers leaves the stream at the end of its
 * segment, so the marker loop can keep going. No state is shared: every method is static and works
 * on its own MemoryStream over the bytes it is given.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;

internal static class ImageCodec
{


    /// <summary>
    /// Any opacity of 1 or more returns the same array without decoding it. A lower value decodes
    /// the bytes and hands the image to ApplyOpacityToImage, which re-encodes it as PNG.
    /// </summary>
    public static byte[] ApplyOpacityToBytes(byte[] data, float opacity)
    {

        if (opacity < 1.0f)
        {

            // The image is used inside the stream's using block, because an Image from
            // Image.FromStream needs its stream to stay open for as long as the image is in use.
            using (MemoryStream stream = new MemoryStream(data))
            {

                using (Image image = Image.FromStream(stream))
                    return ApplyOpacityToImage(image, opacity);
            }
        }

        return data;
    }


    /// <summary>
    /// Below 1, the image is redrawn with its alpha scaled and returned as PNG bytes. Otherwise it
    /// is re-encoded in its own RawFormat through ToBytesInRawFormat.
    /// </summary>
    public static byte[] ApplyOpacityToImage(Image image, float opacity)
    {

        if (opacity < 1.0f)
        {
            // The target is 32-bit ARGB so the bitmap keeps an alpha channel for the scaled
            // transparency, whatever the source's pixel format.
            using (Bitmap bitmap = new Bitmap(image.Width, image.Height, PixelFormat.Format32bppArgb))
            {

                using (Graphics graphics = Graphics.FromImage(bitmap))
                using (ImageAttributes attributes = new ImageAttributes())
                {
                    // A new ColorMatrix starts as the identity, so setting only Matrix33
                    // multiplies alpha and leaves colour alone. With opacity 0.5, a fully opaque
                    // pixel comes out at about half alpha.
                    ColorMatrix matrix = new ColorMatrix { Matrix33 = opacity };
                    attributes.SetColorMatrix(matrix);
                    graphics.DrawImage(image, new Rectangle(0, 0, bitmap.Width, bitmap.Height), 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, attributes);
                    // PNG is used here because it keeps the alpha channel that the redraw
                    // produced.
                    return EncodeImage(bitmap, ImageFormat.Png);
                }
            }
        }

        // Reached for opacity 1 or more, when ApplyOpacityToImage is called directly.
        return ToBytesInRawFormat(image);
    }


    public static byte[] ToBytesInRawFormat(Image image)
    {
        byte[] result = EncodeImage(image, image.RawFormat);

        return result;
    }


    /// <summary>
    /// An Icon request is swapped for PNG before saving. If Save throws ArgumentNullException, the
    /// save is tried again with the encoder that FindEncoder returns for the PNG format GUID.
    /// </summary>
    public static byte[] EncodeImage(Image image, ImageFormat format)
    {
        ImageFormat targetFormat;

        if (format.Equals(ImageFormat.Icon))
        {
            targetFormat = ImageFormat.Png;
        }
        else
        {
            targetFormat = format;
        }

        using (MemoryStream stream = new MemoryStream())
        {
            try
            {
                image.Save(stream, targetFormat);
            }
            catch (ArgumentNullException)
            {
                // FindEncoder returns null when no encoder has the PNG GUID.
                ImageCodecInfo encoder = FindEncoder(ImageFormat.Png.Guid);
                image.Save(stream, encoder, null);
            }

            // ToArray copies only the bytes written, not the whole internal buffer.
            return stream.ToArray();
        }
    }


    /// <summary>
    /// The checks run in a fixed order and the first match wins. Only the Jpeg, Png, Bmp, Gif,
    /// IsSvg and WebP checks lead to a kind other than Unknown. The WMF, placeable WMF, EMF and
    /// IsTiff matches all still return Unknown.
    /// </summary>
    public static ImageFormat3 DetectImageKind(byte[] data)
    {
        ImageFormat3 kind;

        // Null and empty arrays are answered before any stream is opened, because the checks read
        // fixed-size fields at once.
        if (data == null || data.Length == 0) return ImageFormat3.Unknown;

        try
        {
            if (IsJpeg(data))
            {
                kind = ImageFormat3.Jpeg;
            }
            else if (IsPng(data))
            {
                kind = ImageFormat3.Png;
            }
            else if (IsBmp(data))
            {
                kind = ImageFormat3.Bmp;
            }
            else if (IsGif(data))
            {
                kind = ImageFormat3.Gif;
            }
            else if (IsSvg(data))
            {
                // A match from IsSvg is reported as ImageFormat3.Tiff. ReadSizeByKind sends that
                // kind on to ReadSvgSize.
                kind = ImageFormat3.Tiff;
            }
            else if (IsWebP(data))
            {
                kind = ImageFormat3.WebP;
            }
            else if (IsWmf(data))
            {
                // The WMF, placeable WMF and EMF matches give Unknown, but they stop the later
                // checks from running.
                kind = ImageFormat3.Unknown;
            }
            else if (IsPlaceableWmf(data))
            {
                kind = ImageFormat3.Unknown;
            }
            else if (IsEmf(data))
            {
                kind = ImageFormat3.Unknown;
            }
            else
            {

                // Both branches give Unknown, so the IsTiff call only has an effect through an
                // exception it might throw.
                if (IsTiff(data))
                {
                    kind = ImageFormat3.Unknown;
                }
                else
                {
                    kind = ImageFormat3.Unknown;
                }
            }
        }
        catch (Exception)
        {
            // The Is* checks read fixed-width fields with BinaryReader. Input shorter than a check
            // needs makes the read throw, and that lands here as Unknown.
            kind = ImageFormat3.Unknown;
        }

        return kind;
    }


    /// <summary>
    /// Decodes the full image with GDI+ to get its kind, pixel size and resolution. Any decoding
    /// failure gives Unknown with a 0 by 0 size at 96 dpi.
    /// </summary>
    public static Tuple<ImageFormat3, PixelRect> ReadKindAndSize(byte[] data)
    {

        try
        {

            using (MemoryStream stream = new MemoryStream(data))
            {

                using (Image image = Image.FromStream(stream))
                    return Tuple.Create(GetKind(image), PixelRect.Create(image.Width, image.Height, image.HorizontalResolution, image.VerticalResolution));
            }
        }
        catch (Exception)
        {
            return Tuple.Create(ImageFormat3.Unknown, PixelRect.Create(0, 0, 96.0, 96.0));
        }
    }


    /// <summary>
    /// Reads only header fields and never decodes the image. The kind comes from DetectImageKind,
    /// so the same checks choose the parser.
    /// </summary>
    public static PixelRect ReadSize(byte[] data)
    {
        return ReadSizeByKind(data, DetectImageKind(data));
    }

    public static PixelRect ReadSizeByKind(byte[] data, ImageFormat3 kind)
    {
        switch (kind)
        {
            case ImageFormat3.Bmp:
                PixelRect size = ReadBmpSize(data);
                return size;
            case ImageFormat3.Png:
                return ReadChunkedSize(data);
            case ImageFormat3.Jpeg:
                return ReadJpegSize(data);
            case ImageFormat3.Gif:
                return ReadGifSize(data);
            case ImageFormat3.WebP:
                return ReadWebPSize(data);
            // The Tiff kind is read with ReadSvgSize, which parses through TiffHeaderReader.
            case ImageFormat3.Tiff:
                return ReadSvgSize(data);
            default:
                // Unknown, Icon and any other kind get a fixed 100 by 100 size at 96 dpi.
                return PixelRect.Create(100, 100, 96.0, 96.0);
        }
    }


    /// <summary>
    /// Delegates to TiffHeaderReader.IsTiffData and nothing else.
    /// </summary>
    public static bool IsSvg(byte[] data)
    {
        bool result = TiffHeaderReader.IsTiffData(data);
        return result;
    }


    public static bool IsJpeg(byte[] data)
    {

        using (MemoryStream stream = new MemoryStream(data))
        {
            bool result;

            // Compares the first two bytes, read as a little-endian ushort, with a constant. Fewer
            // than two bytes makes ReadUInt16 throw.
            if (new BinaryReader(stream).ReadUInt16() == 55551)
                result = true;
            else
                result = false;

            return result;
        }
    }


    public static bool IsPng(byte[] data)
    {
        bool result;

        using (MemoryStream stream = new MemoryStream(data))
        {
            BinaryReader reader = new BinaryReader(stream);

            // Both halves of the first eight bytes must match their constants. When the first
            // uint32 differs, the second is never read.
            if (reader.ReadUInt32() == 1196314761)
            {

                if (reader.ReadUInt32() != 169478669)
                {
                    result = false;
                }
                else
                {
                    result = true;
                }
            }
            else
            {
                result = false;
            }
        }

        return result;
    }


    /// <summary>
    /// Checks the magic, the file size and data offset, the header size, a planes value of 1, and a
    /// bit count from a fixed list. It does not check that the pixel data is really there.
    /// </summary>
    public static bool IsBmp(byte[] data)
    {
        bool result;

        using (MemoryStream stream = new MemoryStream(data))
        {
            BinaryReader reader = new BinaryReader(stream);
            
            if (reader.ReadUInt16() == 19778)
            {
                uint fileSize = reader.ReadUInt32();
                reader.ReadUInt32();
                uint dataOffset = reader.ReadUInt32();

                // A file size of zero skips the offset check, so only a nonzero size can rule out
                // an offset that points past the end.
                if (fileSize != 0u && dataOffset > fileSize)
                {
                    result = false;
                }
                else
                {

                    uint headerSize = reader.ReadUInt32();
                    // A 12-byte header stores width and height in 16-bit fields. Any other
                    // accepted size must be at least 16 and uses 32-bit fields, so a value of 13
                    // to 15 is rejected.
                    bool isCoreHeader = headerSize == 12;

                    if (!isCoreHeader && headerSize < 16u)
                    {
                        result = false;
                    }
                    else
                    {

                        // The width and height are skipped with the widths that suit each header
                        // size, so that the planes field is read at the right place. For a 40-byte
                        // header, two Int32 reads follow.
                        if (isCoreHeader)
                        {
                            reader.ReadUInt32();
                        }
                        else
                        {
                            reader.ReadInt32();
                            reader.ReadInt32();
                        }

                        if (reader.ReadUInt16() != 1)
                        {
                            result = false;
                        }
                        else
                        {
                            uint bitCount = reader.ReadUInt16();

                            // Only 1, 4, 8, 16, 24 and 32 bits per pixel are accepted. Any other
                            // value, 2 for example, returns false.
                            switch (bitCount)
                            {
                                case 1u:
                                case 4u:
                                case 8u:
                                case 16u:
                                case 24u:
                                case 32u:
                                    result = true;
                                    break;
                                default:
                                    result = false;
                                    break;
                            }
                        }
                    }
                }
            }
            else
            {
                result = false;
            }
        }

        return result;
    }


    public static bool IsGif(byte[] data)
    {

        using (MemoryStream stream = new MemoryStream(data))
        {
            // ReadInt32 takes four bytes, but the mask keeps only the low 24 bits, which come from
            // the first three bytes in little-endian order. The data still has to be at least four
            // bytes long.
            bool result = (new BinaryReader(stream).ReadInt32() & 0xFFFFFF) == 4606279;

            return result;
        }
    }


    /// <summary>
    /// Skips the first ten bytes and looks at the ushort at offset 10 after
    /// BitUtils.ReverseBytesUShort. The value 273 matches at once; the value 17 matches only if the
    /// next ushort, reversed, is 767.
    /// </summary>
    public static bool IsTiff(byte[] data)
    {

        using (MemoryStream stream = new MemoryStream(data))
        {
            BinaryReader reader = new BinaryReader(stream);
            reader.ReadUInt16();
            reader.ReadUInt16();
            reader.ReadUInt16();
            reader.ReadUInt16();
            reader.ReadUInt16();
            int tag = BitUtils.ReverseBytesUShort(reader.ReadUInt16());

            if (tag == 273)
            {
                return true;
            }
            else
            {

                if (tag == 17 && BitUtils.ReverseBytesUShort(reader.ReadUInt16()) == 767)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
    }


    /// <summary>
    /// Only the first two bytes are compared with 40. The rest of any header is not examined.
    /// </summary>
    public static bool IsDibHeader(byte[] data)
    {
        bool result;

        using (MemoryStream stream = new MemoryStream(data))
        {

            if (new BinaryReader(stream).ReadUInt16() != 40)
                result = false;
            else
                result = true;

            return result;
        }
    }


    /// <summary>
    /// The first short must be 0 or 1 and the second must be 9. After a 12-byte skip, the short at
    /// offset 16 must be 0.
    /// </summary>
    public static bool IsWmf(byte[] data)
    {

        using (MemoryStream stream = new MemoryStream(data))
        {
            BinaryReader reader = new BinaryReader(stream);
            int type = reader.ReadInt16();

            if (type != 0 && type != 1)
            {
                return false;
            }
            else
            {

                if (reader.ReadInt16() != 9)
                {
                    return false;
                }
                else
                {
                    // These skips add up to 2+4+2+4 = 12 bytes, which moves the reader from offset
                    // 4 to offset 16.
                    reader.ReadInt16();
                    reader.ReadInt32();
                    reader.ReadInt16();
                    reader.ReadInt32();

                    if (reader.ReadInt16() != 0)
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
            }
        }
    }


    public static bool IsPlaceableWmf(byte[] data)
    {
        bool result;

        using (MemoryStream stream = new MemoryStream(data))
        {
            BinaryReader reader = new BinaryReader(stream);

            // The constant equals the two ushorts AddPlaceableHeader writes first, read as one
            // little-endian uint32: 39622 × 65536 + 52695 = 2596720087. Its output therefore
            // passes this check.
            if (reader.ReadUInt32() != 2596720087)
            {
                result = false;
            }
            else
            {

                if (reader.ReadInt16() != 0)
                    result = false;
                else
                    result = true;
            }

            return result;
        }
    }


    /// <summary>
    /// IsPlaceableWmf runs only when IsWmf is false. An exception from IsWmf on short input is not
    /// caught here.
    /// </summary>
    public static bool IsWmfAny(byte[] data)
    {

        if (IsWmf(data)) return true;

        bool result = IsPlaceableWmf(data);

        return result;
    }


    public static bool IsEmf(byte[] data)
    {
        bool result;

        using (MemoryStream stream = new MemoryStream(data))
        {
            BinaryReader reader = new BinaryReader(stream);

            if (reader.ReadUInt32() != 1)
            {
                result = false;
            }
            else
            {
                // Needs the first uint32 to be 1 and a second constant at offset 40. Data shorter
                // than 44 bytes makes the second read throw.
                reader.BaseStream.Position = 40L;

                if (reader.ReadUInt32() != 1179469088)
                {
                    result = false;
                }
                else
                {
                    result = true;
                }
            }
        }

        return result;
    }


    /// <summary>
    /// Every kind returns false, so IsUnsupported is false for any input that DetectImageKind can
    /// classify.
    /// </summary>
    public static bool IsUnsupportedKind(ImageFormat3 kind)
    {
        return false;
    }


    public static bool IsUnsupported(byte[] data)
    {
        bool result = IsUnsupportedKind(DetectImageKind(data));
        return result;
    }


    public static bool IsWebP(byte[] data)
    {
        bool result;

        // The length is checked first, so the three uint32 reads that follow cannot run past the
        // end. Those reads cover offsets 0, 4 (skipped) and 8.
        if (data.Length < 12)
        {
            return false;
        }

        using (MemoryStream stream = new MemoryStream(data))
        {
            BinaryReader reader = new BinaryReader(stream);

            if (reader.ReadUInt32() != 1179011410)
            {
                result = false;
            }
            else
            {
                reader.ReadUInt32();

                if (reader.ReadUInt32() != 1346520407)
                {
                    result = false;
                }
                else
                {
                    result = true;
                }
            }
        }

        return result;
    }


    /// <summary>
    /// Prepends a 14-byte file header to a DIB read from the reader's current position. The header
    /// is parsed only to learn its colour count, and then the reader is moved back to copy the DIB
    /// from its start.
    /// </summary>
    public static byte[] BuildBitmapBlob(BinaryReader reader, int size)
    {
        int start = (int)reader.BaseStream.Position;
        BitmapHeader header = new BitmapHeader();
        header.Read(reader);
        // Rewinding lets the copy below include the info header, not just what follows it.
        reader.BaseStream.Position = start;
        byte[] result = new byte[14 + size];

        using (MemoryStream stream = new MemoryStream(result))
        {
            BinaryWriter writer = new BinaryWriter(stream);
            BitmapFileHeader fileHeader = new BitmapFileHeader();
            fileHeader.FileSize = (uint)(14 + size);
            // 54 is the 14-byte file header plus 40 bytes of info header. The colour count is
            // added as a byte length to reach the pixel data.
            fileHeader.DataOffset = (uint)(54 + header.GetColorCount());
            fileHeader.Write(writer);
            writer.Flush();
            // Copies size bytes straight into the array behind the MemoryStream, just after the 14
            // header bytes the writer has flushed.
            reader.Read(result, 14, size);
            return result;
        }
    }


    /// <summary>
    /// Rebuilds a DIB as header, palette and pixels. The reader first skips to start + headerSize,
    /// so any header bytes past what BitmapHeader reads are dropped, and dataSize bytes of pixels
    /// are then copied.
    /// </summary>
    public static byte[] BuildBitmapBlobWithPalette(BinaryReader reader, int headerSize, int dataSize)
    {
        int start = (int)reader.BaseStream.Position;
        BitmapHeader header = new BitmapHeader();
        header.Read(reader);
        // Counts 40 bytes for the info header as written by header.Write, plus GetColorCount
        // palette bytes.
        int headerLength = 40 + header.GetColorCount();
        byte[] palette = reader.ReadBytes(header.GetColorCount());
        // The palette is read right after the parsed header. The pixels are read from headerSize
        // bytes past the start, which may differ from where the palette ended.
        reader.BaseStream.Position = start + headerSize;
        byte[] result = new byte[14 + headerLength + dataSize];

        using (MemoryStream stream = new MemoryStream(result))
        {
            BinaryWriter writer = new BinaryWriter(stream);
            BitmapFileHeader fileHeader = new BitmapFileHeader();
            fileHeader.FileSize = (uint)(14 + headerLength + dataSize);
            fileHeader.DataOffset = (uint)(14 + headerLength);
            fileHeader.Write(writer);
            header.Write(writer);
            writer.Write(palette);
            writer.Flush();
            // The pixels land after the file header, info header and palette, at the DataOffset
            // written above.
            reader.Read(result, 14 + headerLength, dataSize);
            return result;
        }
    }


    /// <summary>
    /// Only one plane and one bit per pixel are accepted, and anything else throws
    /// InvalidOperationException. pixels holds rowLength bytes per row, top row first, and needs at
    /// least rowLength × height bytes.
    /// </summary>
    public static byte[] BuildIconBytes(int width, int height, int xPelsPerMeter, int yPelsPerMeter, int planes, int bitCount, int rowLength, byte[] pixels)
    {

        if (planes != 1)
        {
            throw new InvalidOperationException(StringDecoder2.GetString(1580217526));
        }
        else if (bitCount != 1)
        {
            throw new InvalidOperationException(StringDecoder2.GetString(1580218192));
        }
        else
        {
            int offset;
            // 62 is 14 bytes of file header, 40 of info header and two 4-byte palette entries.
            // With rowLength 3 and height 2, each row pads to 4 bytes and the total is 62 + 4 × 2
            // = 70.
            int totalSize = 62 + DataHelpers.AlignUp(rowLength, 4) * height;
            byte[] result = new byte[totalSize];

            using (MemoryStream stream = new MemoryStream(result))
            {
                BinaryWriter writer = new BinaryWriter(stream);
                BitmapFileHeader fileHeader = new BitmapFileHeader();
                fileHeader.FileSize = (uint)totalSize;
                fileHeader.DataOffset = 62u;
                fileHeader.Write(writer);
                BitmapHeader header = new BitmapHeader();
                header.Width = width;
                header.Height = height;
                header.Planes = (ushort)planes;
                header.BitCount = (ushort)bitCount;
                header.XPelsPerMeter = xPelsPerMeter;
                header.YPelsPerMeter = yPelsPerMeter;
                header.Write(writer);
                // These two 4-byte palette entries fill bytes 54 to 61, so the pixels start at the
                // DataOffset of 62.
                writer.Write(0);
                writer.Write(16777215);
                // Flushing before the loop writes straight into result keeps the header bytes in
                // place ahead of the pixel bytes.
                writer.Flush();
                int alignedLength = DataHelpers.AlignUp(rowLength, 4);
                int padding = alignedLength - rowLength;
                offset = (int)fileHeader.DataOffset;

                // Rows are written last row first, so the first source row ends up last in the
                // output. Each row is padded with zeros to a multiple of 4, for example one zero
                // byte when rowLength is 3.
                for (int row = height - 1; row >= 0; row--)
                {
                    for (int column = 0; column < rowLength; column++)
                    {
                        int index = row * rowLength + column;
                        result[offset] = pixels[index];
                        offset++;
                    }

                    for (int pad = 0; pad < padding; pad++)
                    {
                        result[offset] = 0;
                        offset++;
                    }
                }
            }

            return result;
        }
    }


    public static PixelRect ReadBmpSize(byte[] data)
    {

        using (MemoryStream stream = new MemoryStream(data))
        {
            // Skips the 14-byte file header and parses the info header.
            stream.Position = 14L;
            BinaryReader reader = new BinaryReader(stream);
            BitmapHeader header = new BitmapHeader();
            header.Read(reader);
            // Height goes through Math.Abs because the stored value can be negative. Resolution
            // converts pels per meter to dpi.
            PixelRect size = PixelRect.Create(header.Width, Math.Abs(header.Height), PixelsPerMeterToDpi(header.XPelsPerMeter), PixelsPerMeterToDpi(header.YPelsPerMeter));
            return size;
        }
    }


    public static PixelRect ReadGifSize(byte[] data)
    {

        using (MemoryStream stream = new MemoryStream(data))
        {
            // Width and height are the little-endian ushorts at offsets 6 and 8. Resolution is
            // always reported as 0, which ResizeToDefaultSize turns into 96.
            stream.Position = 6L;
            BinaryReader reader = new BinaryReader(stream);
            ushort width = reader.ReadUInt16();
            ushort height = reader.ReadUInt16();
            PixelRect size = PixelRect.Create(width, height, 0.0, 0.0);
            return size;
        }
    }


    /// <summary>
    /// Walks chunks from offset 8. Each one gives a length, a 4-character type and a body. Width
    /// and height come from the chunk type tested first, and the walk stops after the resolution
    /// chunk or a third type. A size of 0 and dpi of 0 are returned for anything not found.
    /// </summary>
    public static PixelRect ReadChunkedSize(byte[] data)
    {
        int width = 0;
        int height = 0;
        double dpiX = 0.0;
        double dpiY = 0.0;

        using (MemoryStream stream = new MemoryStream(data))
        {
            BinaryStreamReader reader = new BinaryStreamReader(stream);
            stream.Position = 8L;
            bool done = false;

            while (!done && stream.Position < stream.Length)
            {
                uint length = reader.ReadUInt32();
                string chunkType = new string(reader.ReadAsciiChars(4));

                // The chunk types are compared with strings from StringDecoder2.GetString.
                if (!(chunkType == StringDecoder2.GetString(1580237190)))
                {
                    if (chunkType == StringDecoder2.GetString(1580218122))
                    {
                        int pixelsPerUnitX = (int)reader.ReadUInt32();
                        int pixelsPerUnitY = (int)reader.ReadUInt32();

                        // The two values become dpi only when the byte after them is 1. Otherwise
                        // the dpi stays 0.
                        if (reader.ReadByte() == 1)
                        {
                            dpiX = PixelsPerMeterToDpi(pixelsPerUnitX);
                            dpiY = PixelsPerMeterToDpi(pixelsPerUnitY);
                        }

                        done = true;
                    }
                    else if (chunkType == StringDecoder2.GetString(1580237211))
                    {
                        done = true;
                    }
                }
                else
                {
                    width = reader.ReadInt32();
                    height = reader.ReadInt32();
                    // Stepping back over the 8 bytes just read leaves the stream at the chunk
                    // body's start, which the skip below assumes.
                    stream.Seek(-8L, SeekOrigin.Current);
                }

                // Skips the body plus 4 more bytes. For a chunk of length 13, it moves 17 bytes
                // from the body's start to the next chunk header.
                stream.Seek((long)length + 4L, SeekOrigin.Current);
            }

            return PixelRect.Create(width, height, dpiX, dpiY);
        }
    }


    public static PixelRect ReadWebPSize(byte[] data)
    {
        int width = 0;
        int height = 0;

        using (MemoryStream stream = new MemoryStream(data))
        {
            BinaryStreamReader reader = new BinaryStreamReader(stream);
            // Skips the first 12 bytes and reads the 4-character type at offset 12. Each branch
            // then reads its size at fixed offsets of the data array.
            reader.ReadBytes(12);
            string chunkType = new string(reader.ReadAsciiChars(4));

            if (!(chunkType == StringDecoder2.GetString(1579559703)))
            {
                if (!(chunkType == StringDecoder2.GetString(1579559720)))
                {
                    if (chunkType == StringDecoder2.GetString(1579559741))
                    {
                        byte[] bits = new byte[4];
                        Buffer.BlockCopy(data, 21, bits, 0, 4);
                        // Width and height are 14-bit values stored minus one. For bytes 0x3F,
                        // 0xC0, 0x3F, 0x00, the width is 0x3F + 1 = 64. The height is 3 | 252 | 0,
                        // plus 1, which is 256.
                        width = ((bits[0] | ((bits[1] & 63) << 8)) + 1);
                        int low = (bits[1] & 192) >> 6;
                        int middle = bits[2] << 2;
                        int high = (bits[3] & 15) << 10;
                        height = ((low | middle | high) + 1);
                    }
                }
                else
                {
                    // Width and height are 24-bit little-endian values, stored minus one, at
                    // offsets 24 and 27. The fourth byte is zeroed so ToUInt32 sees only the three
                    // bytes.
                    byte[] widthBytes = new byte[4];
                    Buffer.BlockCopy(data, 24, widthBytes, 0, 3);
                    widthBytes[3] = 0;
                    width = ((int)BitConverter.ToUInt32(widthBytes, 0) & 0xFFFFFF) + 1;
                    byte[] heightBytes = new byte[4];
                    Buffer.BlockCopy(data, 27, heightBytes, 0, 3);
                    heightBytes[3] = 0;
                    height = ((int)BitConverter.ToUInt32(heightBytes, 0) & 0xFFFFFF) + 1;
                }
            }
            else
            {
                // Width and height are the low 14 bits of the two 16-bit values at offset 26.
                // BlockCopy copies the raw bytes, so they are read in the host's byte order.
                // Resolution is always 96.
                ushort[] dimensions = new ushort[2];
                Buffer.BlockCopy(data, 26, dimensions, 0, 4);
                width = dimensions[0] & 0x3FFF;
                height = dimensions[1] & 0x3FFF;
            }
        }

        PixelRect size = PixelRect.Create(width, height, 96.0, 96.0);
        return size;
    }


    public static PixelRect ReadJpegSize(byte[] data)
    {

        using (MemoryStream stream = new MemoryStream(data))
        {
            BinaryStreamReader reader = new BinaryStreamReader(stream);
            // Skips the first marker and reads the next one before the loop starts.
            reader.ReadUInt16();
            ushort marker = reader.ReadUInt16();
            PointF resolution = PointF.Empty;

            // Keeps going until a marker in the 0xFFC0 to 0xFFCF range turns up. 0xFFC4 and 0xFFCC
            // are the exceptions and are passed over.
            while ((marker & 0xFFF0) != 0xFFC0 || marker == 65476 || marker == 65484)
            {
                // Segments that TryReadResolution has consumed are not skipped again. Any other
                // segment is skipped by its length field, which counts its own two bytes.
                if (!TryReadResolution(marker, reader, ref resolution))
                {
                    ushort length = reader.ReadUInt16();
                    stream.Seek(length - 2, SeekOrigin.Current);
                }

                marker = reader.ReadUInt16();
            }

            // Skips 3 bytes of the segment, which then holds height before width.
            stream.Seek(3L, SeekOrigin.Current);
            int height = reader.ReadUInt16();
            // Height is read into a variable first, because the segment stores it ahead of width
            // while PixelRect.Create takes width first.
            PixelRect size = PixelRect.Create(reader.ReadUInt16(), height, resolution.X, resolution.Y);
            return size;
        }
    }


    /// <summary>
    /// Handles markers 0xFFE0, 0xFFE1 and 0xFFED. Returns true when one of the readers consumed the
    /// segment, which leaves the stream after it.
    /// </summary>
    private static bool TryReadResolution(ushort marker, BinaryStreamReader reader, ref PointF resolution)
    {
        if (marker == 65504)
        {
            ReadJfifResolution(reader, ref resolution);
            return true;
        }
        else if (marker == 65505)
        {
            ReadExifResolution(reader, ref resolution);
            return true;
        }
        else if (marker == 65517)
        {
            ReadPhotoshopResolution(reader, ref resolution);
            return true;
        }
        else
        {
            return false;
        }
    }


    /// <summary>
    /// Walks resource blocks inside the segment and looks for resource id 1005. It stops at a bad
    /// block signature, an unknown unit or a negative size. It always ends at start + length,
    /// whether or not a resolution was found.
    /// </summary>
    private static void ReadPhotoshopResolution(BinaryStreamReader reader, ref PointF resolution)
    {
        string signature = StringDecoder2.GetString(1579559734);
        string resourceSignature = StringDecoder2.GetString(1579559874);
        long start = reader.GetBaseStream().Position;
        uint resolutionInfoId = 1005u;
        ushort length = reader.ReadUInt16();
        string header = reader.ReadAsciiString(signature.Length);

        if (header == signature)
        {
            // Skips one byte after the header string before the resource blocks begin.
            reader.ReadByte();

            while (reader.GetPosition() < start + length)
            {
                string resourceHeader = reader.ReadAsciiString(resourceSignature.Length);

                if (resourceHeader != resourceSignature)
                {
                    break;
                }

                ushort resourceId = reader.ReadUInt16();
                reader.ReadUInt16();
                int resourceSize = reader.ReadInt32();

                if (resourceId == resolutionInfoId)
                {
                    // Shifting right by 16 keeps only the upper 16 bits of each 32-bit value, so
                    // 0x012C0000 gives 300.
                    uint horizontal = reader.ReadUInt32() >> 16;
                    ushort horizontalUnit = reader.ReadUInt16();
                    reader.ReadUInt16();
                    uint vertical = reader.ReadUInt32() >> 16;
                    ushort verticalUnit = reader.ReadUInt16();
                    reader.ReadUInt16();
                    float dpiX, dpiY;

                    if (horizontalUnit == 1)
                    {
                        dpiX = horizontal;
                    }
                    else
                    {
                        if (horizontalUnit != 2)
                        {
                            // A unit other than 1 or 2 breaks out of the loop, so resolution is
                            // left unchanged even if the other axis was valid.
                            break;
                        }

                        dpiX = (float)Measurement.CreateFivSecond(horizontal).bbms(TagKind.Option24);
                    }

                    if (verticalUnit == 1)
                    {
                        dpiY = vertical;
                    }
                    else
                    {
                        if (verticalUnit != 2)
                        {
                            break;
                        }

                        dpiY = (float)Measurement.CreateFivSecond(vertical).bbms(TagKind.Option24);
                    }

                    resolution = new PointF(dpiX, dpiY);
                    break;
                }
                else
                {
                    if (resourceSize < 0)
                    {
                        break;
                    }

                    // Odd sizes are rounded up to even, so a size of 7 skips 8 bytes.
                    if (resourceSize % 2 != 0) resourceSize++;
                    reader.GetBaseStream().Seek(resourceSize, SeekOrigin.Current);
                }
            }
        }

        // Resetting to start + length is what lets ReadJpegSize read the next marker correctly
        // after any early break.
        reader.GetBaseStream().Position = start + length;
    }


    private static void ReadJfifResolution(BinaryStreamReader reader, ref PointF resolution)
    {
        ushort length = reader.ReadUInt16();
        // Skips 7 bytes to reach the units byte. With the 2-byte length, the units byte and two
        // 2-byte densities, this reads 14 bytes in all.
        reader.GetBaseStream().Seek(7L, SeekOrigin.Current);
        int units = reader.ReadByte();
        ushort densityX = reader.ReadUInt16();
        ushort densityY = reader.ReadUInt16();

        // Unit 1 uses the densities as they are, and unit 2 multiplies them by 2.54, so 118
        // becomes 299.72. Unit 0, or any other value, leaves the resolution unchanged.
        switch (units)
        {
            case 1:
                resolution = new PointF(densityX, densityY);
                break;
            case 2:
                resolution = new PointF((float)(densityX * 2.54), (float)(densityY * 2.54));
                break;
            case 0:
                break;
        }

        // Length minus the 14 bytes already read lands on the next marker.
        reader.GetBaseStream().Seek(length - 14, SeekOrigin.Current);
    }


    /// <summary>
    /// Parses the block with TiffHeaderReader only when the 6-character header starts with the
    /// string from StringDecoder2. A resolution is set only when both X and Y are positive.
    /// </summary>
    private static void ReadExifResolution(BinaryStreamReader reader, ref PointF resolution)
    {
        long start = reader.GetBaseStream().Position;
        ushort length = reader.ReadUInt16();
        string header = new string(reader.ReadAsciiChars(6));

        if (header.StartsWith(StringDecoder2.GetString(1580218143)))
        {
            TiffHeaderReader tiff = new TiffHeaderReader(reader);

            if (tiff.GetXResolution() > 0.0)
            {

                if (tiff.GetYResolution() > 0.0)
                {

                    switch (tiff.GetResolutionUnit())
                    {
                        case SvgUnit.None:
                            break;
                        case SvgUnit.Centimeter:
                            resolution = new PointF((float)Measurement.CreateFivSecond(tiff.GetXResolution()).bbms(TagKind.Option24), (float)Measurement.CreateFivSecond(tiff.GetYResolution()).bbms(TagKind.Option24));
                            break;
                        case SvgUnit.Inch:
                            resolution = new PointF((float)tiff.GetXResolution(), (float)tiff.GetYResolution());
                            break;
                        default:
                            // An unknown resolution unit throws ArgumentException, and
                            // ReadJpegSize does not catch it.
                            throw new ArgumentException(StringDecoder2.GetString(1579559895));
                    }
                }
            }
        }

        // Moves to start + length however much TiffHeaderReader read.
        reader.GetBaseStream().Position = start + length;
    }


    /// <summary>
    /// Width, height and both resolutions come straight from TiffHeaderReader over the whole array.
    /// </summary>
    public static PixelRect ReadSvgSize(byte[] data)
    {
        TiffHeaderReader tiff = new TiffHeaderReader(data);
        PixelRect size = PixelRect.Create(tiff.GetWidth(), tiff.GetHeight(), tiff.GetXResolution(), tiff.GetYResolution());
        return size;
    }


    public static PixelRect ReadWmfPlaceableSize(byte[] data)
    {

        using (MemoryStream stream = new MemoryStream(data))
        {
            BinaryReader reader = new BinaryReader(stream);
            // Skips the first two bytes, then reads four ushorts through
            // BitUtils.ReverseBytesUShort as top, left, bottom and right.
            reader.ReadUInt16();
            int top = BitUtils.ReverseBytesUShort(reader.ReadUInt16());
            int left = BitUtils.ReverseBytesUShort(reader.ReadUInt16());
            int bottom = BitUtils.ReverseBytesUShort(reader.ReadUInt16());
            int right = BitUtils.ReverseBytesUShort(reader.ReadUInt16());
            // The width and height are the bound differences passed through
            // UnitConverter6.PointsToEmu, and they go into FromBoundsWithDpi with the bounds.
            int width = UnitConverter6.PointsToEmu(right - left);
            int height = UnitConverter6.PointsToEmu(bottom - top);
            PixelRect size = PixelRect.FromBoundsWithDpi(left, top, right, bottom, width, height);
            return size;
        }
    }


    /// <summary>
    /// Writes a 22-byte header of eleven 16-bit fields ahead of data. That length matches the 22
    /// bytes RemovePlaceableHeader strips and the fields IsPlaceableWmf checks.
    /// </summary>
    public static byte[] AddPlaceableHeader(byte[] data, PixelRect bounds)
    {

        using (MemoryStream stream = new MemoryStream())
        {
            BinaryWriter writer = new BinaryWriter(stream, Encoding.Unicode);
            // The checksum XORs every 16-bit field written before it.
            int checksum = 0;
            writer.Write((ushort)52695);
            checksum ^= 52695;
            writer.Write((ushort)39622);
            checksum ^= 39622;
            writer.Write((short)0);
            checksum ^= 0;
            writer.Write((short)bounds.GetLeft());
            // Bounds are XORed as ints but written as shorts. XOR works bit by bit, so the ushort
            // cast at the end gives the same low 16 bits as XORing the written shorts.
            checksum ^= bounds.GetLeft();
            writer.Write((short)bounds.GetTop());
            checksum ^= bounds.GetTop();
            writer.Write((short)bounds.GetRight());
            checksum ^= bounds.GetRight();
            writer.Write((short)bounds.GetBottom());
            checksum ^= bounds.GetBottom();
            writer.Write((short)bounds.GetDpiX());
            checksum ^= (int)bounds.GetDpiX();
            writer.Write((short)0);
            checksum ^= 0;
            writer.Write((short)0);
            checksum ^= 0;
            writer.Write((ushort)checksum);
            writer.Write(data);
            return stream.ToArray();
        }
    }


    /// <summary>
    /// Strips the 22-byte header only when IsPlaceableWmf matches, and otherwise returns the same
    /// array. The check is not wrapped here, so input shorter than six bytes throws.
    /// </summary>
    public static byte[] RemovePlaceableHeader(byte[] data)
    {

        if (IsPlaceableWmf(data))
        {
            byte[] result = new byte[data.Length - 22];
            Array.Copy(data, 22, result, 0, result.Length);
            return result;
        }
        else
        {
            return data;
        }
    }


    /// <summary>
    /// Turns a BMP file into a WMF stream. The 9-word header is followed by small fixed records and
    /// one record carrying the whole DIB, and then an end record. Sizes are counted in 16-bit
    /// words.
    /// </summary>
    public static byte[] ConvertToWmf(byte[] data)
    {
        MemoryStream input = new MemoryStream(data);
        BinaryReader reader = new BinaryReader(input);
        BitmapFileHeader fileHeader = new BitmapFileHeader();
        fileHeader.Read(reader);
        BitmapHeader header = new BitmapHeader();
        header.Read(reader);
        // The two headers are parsed only for Width and Height. The DIB copied is everything after
        // the 14-byte file header.
        input.Seek(14L, SeekOrigin.Begin);
        byte[] dib = new byte[data.Length - 14];
        input.Read(dib, 0, dib.Length);
        MemoryStream output = new MemoryStream();
        BinaryWriter writer = new BinaryWriter(output);
        int dibLength = dib.Length;
        // The DIB record is 26 fixed bytes plus the DIB, rounded up to whole words. A 1001-byte
        // DIB gives (1001 + 27) / 2 = 514 words.
        int recordSize = (dibLength + 26 + 1) / 2;
        writer.Write((ushort)1);
        writer.Write((ushort)9);
        writer.Write((ushort)768);
        // The total in words is header 9, plus records of 4, 5, 5, 3 and 4 words (30 in all), plus
        // the DIB record, plus the closing records of 4 and 3.
        writer.Write((uint)(30 + recordSize + 4 + 3));
        writer.Write((ushort)0);
        writer.Write((uint)recordSize);
        writer.Write((ushort)0);
        writer.Write((uint)4);
        writer.Write((ushort)259);
        writer.Write((ushort)8);
        writer.Write((uint)5);
        writer.Write((ushort)523);
        writer.Write((ushort)0);
        writer.Write((ushort)0);
        writer.Write((uint)5);
        writer.Write((ushort)524);
        // Writes Height + 1 and Width + 1 as ushorts, which drops any high bits.
        writer.Write((ushort)(header.Height + 1));
        writer.Write((ushort)(header.Width + 1));
        writer.Write((uint)3);
        writer.Write((ushort)30);
        writer.Write((uint)4);
        writer.Write((ushort)263);
        writer.Write((ushort)4);
        // These fields make up the 26 fixed bytes counted in recordSize: 4 + 2 + 4 + 8 × 2.
        writer.Write((uint)recordSize);
        writer.Write((ushort)2881);
        writer.Write((uint)13369376);
        writer.Write((ushort)header.Height);
        writer.Write((ushort)header.Width);
        writer.Write((ushort)0);
        writer.Write((ushort)0);
        writer.Write((ushort)header.Height);
        writer.Write((ushort)header.Width);
        writer.Write((ushort)0);
        writer.Write((ushort)0);
        writer.Write(dib);

        // One padding byte for an odd-length DIB makes the bytes written match the rounded-up
        // recordSize.
        if (DataHelpers.IsOdd(dibLength))
        {
            writer.Write((byte)0);
        }

        writer.Write((uint)4);
        writer.Write((ushort)295);
        writer.Write((ushort)65535);
        writer.Write((uint)3);
        writer.Write((ushort)0);
        writer.Close();
        return output.ToArray();
    }


    /// <summary>
    /// Writes the same 9-word header and fixed records as ConvertToWmf, with no DIB record, then an
    /// end record. That gives 9 + 4 + 5 + 5 + 3 = 26 words, which is the size written in the
    /// header, and 5 is the largest record.
    /// </summary>
    public static byte[] BuildEmptyWmf(int width, int height)
    {
        MemoryStream stream = new MemoryStream();
        BinaryWriter writer = new BinaryWriter(stream);
        writer.Write((ushort)1);
        writer.Write((ushort)9);
        writer.Write((ushort)768);
        writer.Write((uint)26);
        writer.Write((ushort)0);
        writer.Write((uint)5);
        writer.Write((ushort)0);
        writer.Write((uint)4);
        writer.Write((ushort)259);
        writer.Write((ushort)8);
        writer.Write((uint)5);
        writer.Write((ushort)523);
        writer.Write((ushort)0);
        writer.Write((ushort)0);
        writer.Write((uint)5);
        writer.Write((ushort)524);
        writer.Write((ushort)(height + 1));
        writer.Write((ushort)(width + 1));
        writer.Write((uint)3);
        writer.Write((ushort)0);
        writer.Close();
        byte[] result = stream.ToArray();
        return result;
    }


    /// <summary>
    /// Fills in missing resolution before calling ResizeTo. A zero axis copies the other one, and
    /// both zero become 96. A GIF reports 0 and 0, for example, so it is treated as 96 dpi.
    /// </summary>
    public static byte[] ResizeToDefaultSize(byte[] data)
    {
        PixelRect size = ReadSize(data);
        SizeF resolution = new SizeF((float)size.GetDpiX(), (float)size.GetDpiY());

        if (resolution.Height == 0.0f && resolution.Width != 0.0f)
        {
            resolution = new SizeF(resolution.Width, resolution.Width);
        }
        else if (resolution.Height != 0.0f && resolution.Width == 0.0f)
        {
            resolution = new SizeF(resolution.Height, resolution.Height);
        }
        else if (resolution.Height == 0.0f && resolution.Width == 0.0f)
        {
            resolution = new SizeF(96.0f, 96.0f);
        }

        return ResizeTo(data, resolution);
    }


    public static byte[] ResizeTo(byte[] data, SizeF resolution)
    {
        using (Image image = Image.FromStream(new MemoryStream(data)))
        {
            // Starts at 300 dpi and halves it until the scaled pixel count passes IsTooLarge. A
            // 2000×1500 image at 96 dpi is 6250×4687 at 300, which is too large, and 3125×2343 at
            // 150, which fits.
            int dpi = 300;
            int width;
            int height;

            while (true)
            {
                float scaleY = dpi / resolution.Height;
                float scaleX = dpi / resolution.Width;
                width = (int)(image.Size.Width * scaleX);
                height = (int)(image.Size.Height * scaleY);

                if (!IsTooLarge(width, height))
                {
                    break;
                }

                // Integer halving goes 300, 150, 75, 37 and so on. If it reaches 0, both scales
                // are 0, the size is 0 by 0, and the loop stops.
                dpi /= 2;
            }

            using (Bitmap bitmap = new Bitmap(width, height))
            {
                // Graphics.FromImage takes its DPI from the bitmap, so the resolution has to be
                // set before the Graphics is created.
                bitmap.SetResolution(dpi, dpi);

                using (Graphics graphics = CreateGraphics(bitmap))
                {
                    graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                    // DrawImage at a point draws the image at its physical size and uses the
                    // image's own resolution, not the resolution argument.
                    graphics.DrawImage(image, 0, 0);
                }

                using (MemoryStream stream = new MemoryStream())
                {
                    // The output is always PNG, whatever the input format.
                    bitmap.Save(stream, ImageFormat.Png);
                    return DataHelpers.ReadAllBytes(stream);
                }
            }
        }
    }


    public static Graphics CreateGraphics(Image image)
    {
        Graphics graphics = Graphics.FromImage(image);

        return graphics;
    }


    public static bool IsTooLarge(int width, int height)
    {
        // The product is taken as long so large sizes cannot overflow int. The limit is 20971520
        // pixels, so 5000×5000, at 25000000 pixels, is too large.
        bool result = ((long)width * height) > 20971520;
        return result;
    }


    internal static double PixelsPerMeterToDpi(int pixelsPerMeter)
    {
        // Divides by the inches-per-meter factor, so 3780 pels per meter gives about 96.01 dpi.
        double result = pixelsPerMeter / 39.37007874015748;
        return result;
    }


    internal static int DpiToPixelsPerMeter(double dpi)
    {
        // The result is cut off, not rounded: 96 dpi gives 3779.53, which becomes 3779.
        int result = (int)(dpi * 39.37007874015748);
        return result;
    }


    /// <summary>
    /// Well-known GDI+ raw formats map directly. Wmf and MemoryBmp are Unknown. Other formats are
    /// named by the matching decoder's FormatDescription, which is narrowed by length and first
    /// letter and then compared with strings from StringDecoder2.
    /// </summary>
    private static ImageFormat3 GetKind(Image image)
    {
        ImageFormat rawFormat = image.RawFormat;

        if (rawFormat.Equals(ImageFormat.Bmp))
        {
            return ImageFormat3.Bmp;
        }
        else if (rawFormat.Equals(ImageFormat.Gif))
        {
            return ImageFormat3.Gif;
        }
        else if (rawFormat.Equals(ImageFormat.Icon))
        {
            return ImageFormat3.Icon;
        }
        else if (rawFormat.Equals(ImageFormat.Jpeg))
        {
            return ImageFormat3.Jpeg;
        }
        else if (rawFormat.Equals(ImageFormat.Png))
        {
            return ImageFormat3.Png;
        }
        else if (rawFormat.Equals(ImageFormat.Wmf) || rawFormat.Equals(ImageFormat.MemoryBmp))
        {
            return ImageFormat3.Unknown;
        }
        else
        {
            // Finds the installed decoder whose FormatID equals the image's RawFormat GUID. If
            // none matches, or its description is null or not listed, the result is Unknown.
            ImageCodecInfo decoder = ImageCodecInfo.GetImageDecoders().FirstOrDefault(codec => codec.FormatID == image.RawFormat.Guid);

            if (decoder != null)
            {
                string description = decoder.FormatDescription;

                if (description != null)
                {
                    switch (description.Length)
                    {
                        case 4:
                            {
                                switch (description[0])
                                {
                                    case 'W':
                                        {
                                            if (description == StringDecoder2.GetString(1579559924))
                                            {
                                                return ImageFormat3.WebP;
                                            }

                                            break;
                                        }
                                    case 'A':
                                        {
                                            if (description == StringDecoder2.GetString(1579559817))
                                            {
                                                return ImageFormat3.Format9;
                                            }

                                            break;
                                        }
                                    case 'T':
                                        {
                                            if (description == StringDecoder2.GetString(1579559810))
                                            {
                                                return ImageFormat3.Tiff;
                                            }

                                            break;
                                        }
                                }

                                break;
                            }
                        case 3:
                            {
                                switch (description[0])
                                {
                                    case 'P':
                                        if (description == StringDecoder2.GetString(1579559831))
                                        {
                                            return ImageFormat3.Format7;
                                        }

                                        break;
                                    case 'K':
                                        {
                                            if (description == StringDecoder2.GetString(1579559849))
                                            {
                                                return ImageFormat3.Format8;
                                            }

                                            break;
                                        }
                                }

                                break;
                            }
                        case 9:
                            {
                                if (description == StringDecoder2.GetString(1579559843))
                                {
                                    return ImageFormat3.Format10;
                                }

                                break;
                            }
                        case 10:
                            {
                                switch (description[0])
                                {
                                    case 'H':
                                        {
                                            if (description == StringDecoder2.GetString(1579559859))
                                            {
                                                return ImageFormat3.Format11;
                                            }

                                            break;
                                        }
                                    case 'A':
                                        {
                                            if (description == StringDecoder2.GetString(1579559490))
                                            {
                                                return ImageFormat3.Format12;
                                            }

                                            break;
                                        }
                                }

                                break;
                            }
                    }
                }
            }

            return ImageFormat3.Unknown;
        }
    }


    /// <summary>
    /// A linear search over the installed encoders that returns the first one whose FormatID equals
    /// formatId, or null when none does.
    /// </summary>
    private static ImageCodecInfo FindEncoder(Guid formatId)
    {
        foreach (ImageCodecInfo codec in ImageCodecInfo.GetImageEncoders())
        {
            if (codec.FormatID.Equals(formatId))
            {
                return codec;
            }
        }

        return null;
    }
}
