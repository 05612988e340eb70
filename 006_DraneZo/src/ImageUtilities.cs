using System;
using System.Text;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;


/// <summary>
/// Detects image formats, reads image size and resolution from file headers
/// and builds bitmap and metafile wrappers.
/// </summary>
internal static class ImageUtilities
{
    /// <summary>
    /// Determine the image file format by examining its header bytes.
    /// </summary>
    /// <param name="data">Raw image data</param>
    /// <returns>The detected image kind, or Unknown</returns>
    public static ImageKind2 DetectFormat(byte[] data) {
        // Checks run in this order and the first match wins, so the metafile tests come before the
        // shorter raster signatures.
        ImageKind2 kind = default;

        if (data == null || data.Length == 0) {
            return ImageKind2.Unknown;
        }

        // Each check reads from byte 0. A check that runs out of bytes throws, and the catch below
        // then ends detection with Unknown, even if a later check could have matched.
        try {

            if (IsIcon(data)) {
                kind = ImageKind2.Wmf;
                return kind;
            } else if (IsPlaceableMetafile(data)) {
                kind = ImageKind2.Wmf;
                return kind;
            } else if (IsEnhancedMetafile(data)) {
                kind = ImageKind2.Emf;
                return kind;
            } else if (HasSignature16(data)) {
                kind = ImageKind2.Jpeg;
                return kind;
            } else if (HasDoubleSignature32(data)) {
                kind = ImageKind2.Png;
                return kind;
            } else if (IsBitmap(data)) {
                kind = ImageKind2.Bmp;
                return kind;
            } else if (IsTiff(data)) {
                kind = ImageKind2.Pict;
                return kind;
            } else if (HasSignature24(data)) {
                kind = ImageKind2.Gif;
                return kind;
            } else if (HasSignature32(data)) {
                kind = ImageKind2.JpegXr;
                return kind;
            } else if (IsJpeg(data)) {
                kind = ImageKind2.Tiff;
                return kind;
            }
        } catch (Exception) {
            // ignore errors during format detection
        }
        return ImageKind2.Unknown;
    }

    /// <summary>
    /// Unknown and any unlisted kind reach the throw below, so callers must pass a kind that was
    /// actually detected.
    /// </summary>
    public static string FormatToExtension(ImageKind2 kind) {
        switch (kind) {
            case ImageKind2.Bmp:
                return StringDecoder2.GetString(1580697491);

            case ImageKind2.Emf:
                return StringDecoder2.GetString(1580697509);

            case ImageKind2.Jpeg:
                return StringDecoder2.GetString(1580697476);

            case ImageKind2.Png:
                return StringDecoder2.GetString(1580697593);

            case ImageKind2.Wmf:
                return StringDecoder2.GetString(1580697535);

            case ImageKind2.Pict:
                return StringDecoder2.GetString(1580671953);

            case ImageKind2.Gif:
                return StringDecoder2.GetString(1580697497);

            case ImageKind2.Tiff:
                return StringDecoder2.GetString(1580217585);

            case ImageKind2.JpegXr:
                return StringDecoder2.GetString(1580217483);
        }

        throw new InvalidOperationException(StringDecoder2.GetString(1580217501));
    }

    /// <summary>
    /// Determines an image file type from its filename extension.
    /// Note that this method only uses the extension and does not inspect the actual file data.
    /// </summary>
    /// <param name="fileName">Filename with extension</param>
    /// <returns>The corresponding image kind for the extension, or Unknown</returns>
    public static ImageKind2 FormatFromExtension(string fileName) {
        // Path.GetExtension keeps the leading dot, so a name without an extension yields an empty
        // string and returns Unknown here.
        string extension = Path.GetExtension(fileName);
        if (!UtilityHelpers.HasLength(extension)) {
            return ImageKind2.Unknown;
        }

        // Drops the dot and lowers the case, so the comparisons below do not depend on the case of
        // the file name.
        string ext = extension.Substring(1).ToLower();
        // Several extensions map to the same kind, so converting a kind back to an extension does
        // not always return the one that was passed in.
        if (ext == StringDecoder2.GetString(1580697491)) return ImageKind2.Bmp;
        if (ext == StringDecoder2.GetString(1580697509)) return ImageKind2.Emf;
        if (ext == StringDecoder2.GetString(1580727223)) return ImageKind2.Jpeg;
        if (ext == StringDecoder2.GetString(1580697476)) return ImageKind2.Jpeg;
        if (ext == StringDecoder2.GetString(1580697593)) return ImageKind2.Png;
        if (ext == StringDecoder2.GetString(1580301061)) return ImageKind2.Pict;
        if (ext == StringDecoder2.GetString(1580671953)) return ImageKind2.Pict;
        if (ext == StringDecoder2.GetString(1580697535)) return ImageKind2.Wmf;
        if (ext == StringDecoder2.GetString(1580697497)) return ImageKind2.Gif;
        if (ext == StringDecoder2.GetString(1580217585)) return ImageKind2.Tiff;
        if (ext == StringDecoder2.GetString(1580697587)) return ImageKind2.Tiff;

        return ImageKind2.Unknown;
    }

    /// <summary>
    /// Gets the image size and resolution from raw image bytes.
    /// </summary>
    /// <param name="data">Raw image data</param>
    public static ScaledBounds LoadImage(byte[] data) {
        var result = LoadImage(data, DetectFormat(data));
        return result;
    }

    /// <summary>
    /// Gets the image size and resolution for the given image data,
    /// using header parsing specific to <paramref name="kind"/>.
    /// </summary>
    /// <param name="data">Raw image bytes</param>
    /// <param name="kind">Image kind as returned by DetectFormat</param>
    public static ScaledBounds LoadImage(byte[] data, ImageKind2 kind) {
        // Each kind is sent to its own header reader, so the kind has to match the bytes; a
        // mismatch reads unrelated fields or runs past the end of the data.
        switch (kind) {
            case ImageKind2.Wmf:
                return LoadFileSize(data);

            case ImageKind2.Emf:
                return LoadRasterSize(data);

            case ImageKind2.Pict:
                return LoadBoundingBox(data);

            case ImageKind2.Bmp:
                return LoadPlaceableMetafile(data);

            case ImageKind2.Png:
                return LoadRiffChunks(data);

            case ImageKind2.Jpeg:
                return LoadJpegSize(data);

            case ImageKind2.Gif:
                return LoadHeaderSize(data);

            case ImageKind2.Tiff:
                return LoadExifSize(data);
        }

        // fallback for unknown formats
        return ScaledBounds.CreateWithDpi(100, 100, 96.0, 96.0);
    }

    /// <summary>
    /// Checks for a TIFF header.
    /// </summary>
    public static bool IsJpeg(byte[] data) {
        // Detection maps this check to ImageKind2.Tiff.
        return TiffMetadata.IsTiffHeader(data);
    }

    /// <summary>
    /// Checks for the "II BC 01" signature.
    /// </summary>
    public static bool HasSignature32(byte[] data) {
        using (MemoryStream stream = new MemoryStream(data)) {
            // BinaryReader reads little-endian, so the constant matches the bytes 49 49 BC 01 in
            // file order. Data shorter than four bytes throws.
            return new BinaryReader(stream).ReadUInt32() == 0x01BC4949;
        }
    }

    /// <summary>
    /// Checks for the FF D8 start-of-image marker.
    /// </summary>
    public static bool HasSignature16(byte[] data) {
        using (MemoryStream stream = new MemoryStream(data)) {
            // Little-endian read: 0xD8FF matches the bytes FF D8 in file order.
            return new BinaryReader(stream).ReadUInt16() == 0xD8FF;
        }
    }

    /// <summary>
    /// Checks for the eight-byte PNG signature.
    /// </summary>
    public static bool HasDoubleSignature32(byte[] data) {
        using (MemoryStream stream = new MemoryStream(data)) {
            BinaryReader reader = new BinaryReader(stream);
            // The two little-endian words match the bytes 89 50 4E 47 0D 0A 1A 0A.
            if (reader.ReadUInt32() != 0x474E5089) {
                return false;
            }

            if (reader.ReadUInt32() != 0x0A1A0A0D) {
                return false;
            }

            return true;
        }
    }

    /// <summary>
    /// determines if image is BMP
    /// </summary>
    public static bool IsBitmap(byte[] data) {
        using (MemoryStream stream = new MemoryStream(data)) {
            BinaryReader reader = new BinaryReader(stream);
            // 0x4d42 read little-endian matches the bytes 'B' 'M'.
            if (reader.ReadUInt16() != 0x4d42) {
                return false;
            }
            uint fileSize = reader.ReadUInt32();
            reader.ReadUInt32(); // reserved
            uint offBits = reader.ReadUInt32();
            // A file size of zero is accepted as unset; otherwise the pixel data offset must lie
            // inside the stated size.
            if (fileSize != 0 && offBits > fileSize) {
                return false;
            }

            // DIB header
            uint headerSize = reader.ReadUInt32();
            // A 12-byte core header stores width and height as 16-bit values, which is one uint32
            // in total. Larger headers store them as two int32 values, so the planes field sits at
            // a different offset.
            bool isCore = headerSize == 12;
            if (!isCore && headerSize < 16) {
                return false;
            }
            if (isCore) {
                reader.ReadUInt32();
            } else {
                reader.ReadInt32();
                reader.ReadInt32();
            }
            // The planes field must be 1.
            if (reader.ReadUInt16() != 1) {
                return false;
            }
            uint bitCount = reader.ReadUInt16();
            // Only the standard bit depths are accepted; any other value is rejected.
            switch (bitCount) {
                case 1:
                case 4:
                case 8:
                case 16:
                case 24:
                case 32:
                    return true;
            }
            return false;
        }
    }

    /// <summary>
    /// Checks for the "GIF" signature.
    /// </summary>
    public static bool HasSignature24(byte[] data) {
        using (MemoryStream stream = new MemoryStream(data)) {
            // Masks off the fourth byte so only the first three bytes are compared. Four bytes
            // must still be readable.
            return (new BinaryReader(stream).ReadInt32() & 0x00FFFFFF) == 0x464947;
        }
    }

    /// <summary>
    /// Checks for a PICT version opcode after the picture size and frame.
    /// </summary>
    public static bool IsTiff(byte[] data) {
        using (MemoryStream stream = new MemoryStream(data)) {
            BinaryReader reader = new BinaryReader(stream);
            // Skips the picture size word and the four frame words, 10 bytes in all, to reach the
            // version opcode.
            reader.ReadUInt16();
            reader.ReadUInt16();
            reader.ReadUInt16();
            reader.ReadUInt16();
            reader.ReadUInt16();
            // PICT fields are big-endian, so each word is byte-swapped after the little-endian
            // read.
            ushort sig1 = BitUtil.ReverseUInt16(reader.ReadUInt16());

            if (sig1 == 0x0111) {
                return true;
            }
            // Version 2 is written as 0x0011 followed by 0x02FF, so the second word has to be read
            // as well.
            if (sig1 == 0x0011) {
                if (BitUtil.ReverseUInt16(reader.ReadUInt16()) == 0x02FF) {
                    return true;
                }
            }
            return false;
        }
    }

    /// <summary>
    /// Checks whether the first word is 40.
    /// </summary>
    public static bool HasHeaderWord40(byte[] data) {
        using (MemoryStream stream = new MemoryStream(data)) {
            // 0x28 is 40, the size of a BITMAPINFOHEADER.
            return new BinaryReader(stream).ReadUInt16() == 0x28;
        }
    }

    /// <summary>
    /// Checks for a standard Windows metafile header.
    /// </summary>
    public static bool IsIcon(byte[] data) {
        using (MemoryStream stream = new MemoryStream(data)) {
            BinaryReader reader = new BinaryReader(stream);
            // The first word must be 0 or 1 and the header size must be 9 words. Detection maps a
            // match to ImageKind2.Wmf.
            short sig = reader.ReadInt16();
            if (sig != 0 && sig != 1) {
                return false;
            }
            if (reader.ReadInt16() != 9) {
                return false;
            }
            // Skips version, total size, object count and largest record to reach the final
            // parameter word, which must be zero.
            reader.ReadInt16();
            reader.ReadInt32();
            reader.ReadInt16();
            reader.ReadInt32();
            if (reader.ReadInt16() != 0) {
                return false;
            }
            return true;
        }
    }

    /// <summary>
    /// Checks for a placeable Windows metafile header.
    /// </summary>
    public static bool IsPlaceableMetafile(byte[] data) {
        using (MemoryStream stream = new MemoryStream(data)) {
            BinaryReader reader = new BinaryReader(stream);
            // The key 0x9AC6CDD7 is followed by a handle word that must be zero.
            if (reader.ReadUInt32() != 0x9AC6CDD7) {
                return false;
            }
            if (reader.ReadInt16() != 0) {
                return false;
            }
            return true;
        }
    }

    /// <summary>
    /// Determines whether data is a standard or placeable Windows metafile
    /// </summary>
    public static bool IsIconOrMetafile(byte[] data) {
        // Used for both standard and placeable Windows metafiles.
        return IsIcon(data) || IsPlaceableMetafile(data);
    }

    /// <summary>
    /// Checks for an enhanced metafile header.
    /// </summary>
    public static bool IsEnhancedMetafile(byte[] data) {
        using (MemoryStream stream = new MemoryStream(data)) {
            BinaryReader reader = new BinaryReader(stream);
            // An EMF header record has type 1, and its signature sits at byte offset 40.
            if (reader.ReadUInt32() != 0x00000001) {
                return false;
            }

            reader.BaseStream.Position = 40;
            // Read little-endian, this matches the bytes 20 45 4D 46.
            if (reader.ReadUInt32() != 0x464D4520) {
                return false;
            }

            return true;
        }
    }

    /// <summary>
    /// determines if the image kind is vector graphics
    /// </summary>
    public static bool IsVectorKind(ImageKind2 kind) {
        return kind == ImageKind2.Wmf || kind == ImageKind2.Emf;
    }

    /// <summary>
    /// determines if image is vector graphics
    /// </summary>
    public static bool IsVectorFormat(byte[] data) {
        return IsVectorKind(DetectFormat(data));
    }

    /// <summary>
    /// Tells plain EMF apart from EMF+ only and EMF+ dual metafiles
    /// </summary>
    public static BoxKind GetEmfVariant(byte[] data) {
        if (IsEnhancedMetafile(data)) {
            using (MemoryStream stream = new MemoryStream(data)) {
                BinaryReader reader = new BinaryReader(stream);

                reader.ReadUInt32(); // type

                uint headerSize = reader.ReadUInt32();
                // The header size is also the offset of the first record after the header, which
                // is where an EMF+ comment would begin.
                reader.BaseStream.Position = headerSize;
                // 0x46 is the comment record type; any other first record means plain EMF.
                if (reader.ReadUInt32() != 0x46) {
                    // no comment record after the header
                    return BoxKind.Emf;
                }

                reader.ReadInt32(); // record size
                reader.ReadInt32(); // data size
                // The comment identifier "EMF+" is read little-endian as 0x2B464D45.
                if (reader.ReadInt32() == 0x2B464D45) {
                    // EMF+ header record
                    if (reader.ReadUInt16() != 0x4001) {
                        return BoxKind.Emf;
                    }
                    ushort flags = reader.ReadUInt16();
                    return ((flags & 0x1) == 0x1) ? BoxKind.EmfPlusDual : BoxKind.EmfPlusOnly;
                }

                return BoxKind.Emf;
            }
        }
        return BoxKind.None;
    }

    /// <summary>
    /// Gets image vector format by content
    /// </summary>
    public static BoxKind ClassifyVectorKind(byte[] data) {
        // Standard WMF is tested first, then placeable WMF, and only then EMF; anything else
        // yields BoxKind.None.
        if (IsIcon(data))
            return BoxKind.Wmf;

        if (IsPlaceableMetafile(data))
            return BoxKind.WmfPlaceable;

        return GetEmfVariant(data);
    }


    /// <summary>
    /// Gets image vector format by content
    /// </summary>
    public static BoxKind ClassifyVectorKind(Stream stream) {
        stream.Position = 0;

        // Only the first 512 bytes are examined. An EMF whose header plus comment record goes past
        // that limit throws inside GetEmfVariant.
        return ClassifyVectorKind(UtilityHelpers.PeekBytes(stream, 512));
    }

    /// <summary>
    /// Prepends a bitmap file header to a bitmap payload read from the reader
    /// </summary>
    public static byte[] WrapBitmapPayload(BinaryReader reader, int imageSize) {
        // The info header is read only to size the palette. Rewinding afterwards means the copied
        // payload still starts with that header.
        int position = (int)reader.BaseStream.Position;
        BitmapHeader2 infoHeader = new BitmapHeader2();
        infoHeader.Read(reader);
        reader.BaseStream.Position = position;

        // The output is a 14-byte file header followed by imageSize payload bytes.
        byte[] result = new byte[14 + imageSize];
        using (MemoryStream stream = new MemoryStream(result)) {
            BinaryWriter writer = new BinaryWriter(stream);

            BitmapFileHeader2 baseHeader = new BitmapFileHeader2();
            baseHeader.FileSize = (uint)(14 + imageSize);
            // 54 is 14 file header bytes plus a 40-byte info header, so pixel data is expected
            // directly after the palette.
            baseHeader.DataOffset = (uint)(54 + infoHeader.GetPaletteSize());
            baseHeader.WriteTo(writer);

            writer.Flush();
            // Copies imageSize bytes from the reader's current position, which is the start of the
            // info header again.
            reader.Read(result, 14, imageSize);

            return result;
        }
    }

    /// <summary>
    /// Builds a bitmap file from the header and palette read from the reader
    /// and the additional pixel data that follows the image
    /// </summary>
    public static byte[] WrapBitmapPayload(BinaryReader reader, int imageSize, int addonSize) {
        int position = (int)reader.BaseStream.Position;
        BitmapHeader2 infoHeader = new BitmapHeader2();
        infoHeader.Read(reader);

        // Assumes a 40-byte info header followed by the palette.
        int headerSize = 40 + infoHeader.GetPaletteSize();
        byte[] palette = reader.ReadBytes(infoHeader.GetPaletteSize());

        // Skips imageSize bytes counted from the start of the info header; the addonSize bytes
        // that follow become the pixel data.
        reader.BaseStream.Position = position + imageSize;

        // Build header
        byte[] result = new byte[14 + headerSize + addonSize];
        using (MemoryStream stream = new MemoryStream(result)) {
            BinaryWriter writer = new BinaryWriter(stream);

            BitmapFileHeader2 baseHeader = new BitmapFileHeader2();
            baseHeader.FileSize = (uint)(14 + headerSize + addonSize);
            // The pixel data starts right after the file header, info header and palette.
            baseHeader.DataOffset = (uint)(14 + headerSize);
            baseHeader.WriteTo(writer);

            infoHeader.Write(writer);
            writer.Write(palette);

            writer.Flush();

            reader.Read(result, 14 + headerSize, addonSize);

            return result;
        }
    }


    /// <summary>
    /// Builds a monochrome bitmap file from top-down pixel rows
    /// </summary>
    public static byte[] EncodeBitmapRows(int width, int height, int xPelsPerMeter, int yPelsPerMeter, int planes, int bitCount, int stride, byte[] pixels) {
        // Only 1-plane, 1-bit input is supported; anything else throws before any bytes are
        // written.
        if (planes != 1) {
            throw new InvalidOperationException(StringDecoder2.GetString(1580217526));
        }
        if (bitCount != 1) {
            throw new InvalidOperationException(StringDecoder2.GetString(1580218192));
        }

        // 62 is 14 file header bytes, 40 info header bytes and two 4-byte palette entries. The
        // pixel area holds every row padded to 4 bytes.
        int size = 62 + UtilityHelpers.RoundUpToMultiple(stride, 4) * height;
        byte[] result = new byte[size];
        using (MemoryStream stream = new MemoryStream(result)) {
            BinaryWriter writer = new BinaryWriter(stream);

            BitmapFileHeader2 fileHeader = new BitmapFileHeader2();

            fileHeader.FileSize = (uint)size;
            fileHeader.DataOffset = 0x3E;
            fileHeader.WriteTo(writer);

            new BitmapHeader2() {
                width = width,
                height = height,
                planes = (ushort)planes,
                bitCount = (ushort)bitCount,
                xPelsPerMeter = xPelsPerMeter,
                yPelsPerMeter = yPelsPerMeter,
            }.Write(writer);

            // Palette entries are written as little-endian ints, so 0 is black and 0xffffff gives
            // blue, green and red all 0xff with a zero reserved byte.
            writer.Write(0); // palette: black
            writer.Write(0xffffff); // palette: white
            writer.Flush();

            // BMP rows are padded to 4-byte multiples. For example, stride 3 gives 1 padding byte
            // and stride 8 gives none.
            int padding = UtilityHelpers.RoundUpToMultiple(stride, 4) - stride;
            int targetPos = (int)fileHeader.DataOffset;

            // rows are stored bottom-up
            for (int i = height - 1; i >= 0; i--) {
                for (int j = 0; j < stride; j++) {
                    int pos = i * stride + j;

                    result[targetPos] = pixels[pos];
                    targetPos++;
                }

                for (int j = 0; j < padding; j++) {
                    result[targetPos] = 0;
                    targetPos++;
                }
            }
        }
        return result;
    }

    /// <summary>
    /// Parses BMP header and returns image info
    /// </summary>
    public static ScaledBounds LoadPlaceableMetafile(byte[] data) {
        using (MemoryStream stream = new MemoryStream(data)) {
            // Skips the 14-byte file header; the info header begins at that offset.
            stream.Position = 0xe; // skip file header

            BinaryReader reader = new BinaryReader(stream);
            BitmapHeader2 infoHeader = new BitmapHeader2();
            infoHeader.Read(reader);

            // A negative height marks a top-down bitmap, so only its magnitude is used as the
            // size.
            return ScaledBounds.CreateWithDpi(
                infoHeader.width, Math.Abs(infoHeader.height),
                PerMeterToDpi(infoHeader.xPelsPerMeter), PerMeterToDpi(infoHeader.yPelsPerMeter));
        }
    }

    /// <summary>
    /// Reads the GIF logical screen size and returns image info
    /// </summary>
    public static ScaledBounds LoadHeaderSize(byte[] data) {
        using (MemoryStream stream = new MemoryStream(data)) {
            // The GIF logical screen width and height are little-endian words at offset 6. GIF
            // stores no resolution, so 0 is returned for the dpi.
            stream.Position = 6; // skip signature and version

            BinaryReader reader = new BinaryReader(stream);
            ushort width = reader.ReadUInt16();
            ushort height = reader.ReadUInt16();

            return ScaledBounds.CreateWithDpi(width, height, 0.0, 0.0);
        }
    }

    /// <summary>
    /// Walks the PNG chunks and returns image size and resolution
    /// </summary>
    public static ScaledBounds LoadRiffChunks(byte[] data) {
        using (MemoryStream stream = new MemoryStream(data)) {
            ReaderAdapter reader = new ReaderAdapter(stream);

            // skip the signature
            stream.Position = 8;

            bool bFound = false;
            int width = 0;
            int height = 0;
            double hdpi = 0;
            double vdpi = 0;

            // Each chunk is a 4-byte big-endian length, a 4-byte type, the data, and a 4-byte CRC.
            while (!bFound && stream.Position < stream.Length) {
                uint chunkLength = reader.ReadBigEndianUInt32();
                string chunkType = new String(reader.ReadAsciiChars(4));

                if (chunkType == StringDecoder2.GetString(1580237190)) {
                    width = reader.ReadBigEndianInt32();
                    height = reader.ReadBigEndianInt32();
                    // Steps back over the 8 bytes just read so that the seek at the bottom of the
                    // loop still lands on the next chunk.
                    stream.Seek(-8L, SeekOrigin.Current);

                } else if (chunkType == StringDecoder2.GetString(1580218122)) {
                    int unitsX = (int)reader.ReadBigEndianUInt32();
                    int unitsY = (int)reader.ReadBigEndianUInt32();
                    // A unit byte of 1 means pixels per metre; otherwise the resolution stays 0.
                    if (reader.ReadByte() == 1) {
                        hdpi = PerMeterToDpi(unitsX);
                        vdpi = PerMeterToDpi(unitsY);
                    }

                    // Walking stops at this chunk or the next listed type, so later chunks are
                    // never read.
                    bFound = true;

                } else if (chunkType == StringDecoder2.GetString(1580237211)) {
                    bFound = true;
                }
                // Skips the chunk data plus the 4-byte CRC. The data position is always the start
                // of the chunk data at this point.
                stream.Seek(chunkLength + 0x04, SeekOrigin.Current);
            }

            return ScaledBounds.CreateWithDpi(width, height, hdpi, vdpi);
        }
    }

    /// <summary>
    /// Parses JPEG image header and returns image info
    /// </summary>
    public static ScaledBounds LoadJpegSize(byte[] data) {
        using (MemoryStream stream = new MemoryStream(data)) {
            ReaderAdapter reader = new ReaderAdapter(stream);
            // Skips the FF D8 start-of-image marker.
            reader.ReadBigEndianUInt16();
            ushort nId = reader.ReadBigEndianUInt16();

            System.Drawing.PointF dpi = System.Drawing.PointF.Empty;

            // Stops at the first SOFn marker (FFC0 to FFCF). FFC4 and FFCC share that range but
            // are other segments, so they are skipped.
            while ((nId & 0xFFF0) != 0xFFC0 || nId == 0xFFC4 || nId == 0xFFCC) {
                // skip 
                if (!TryReadApplicationSegment(nId, reader, ref dpi)) {
                    ushort nLength = reader.ReadBigEndianUInt16();
                    // The segment length includes its own two bytes, so only length minus 2 is
                    // skipped.
                    stream.Seek(nLength - 2, SeekOrigin.Current);
                }

                nId = reader.ReadBigEndianUInt16();
            }

            // Skips the frame length (2 bytes) and the sample precision (1 byte). The frame stores
            // height before width.
            stream.Seek(3, SeekOrigin.Current);
            int nHeight = reader.ReadBigEndianUInt16();
            return ScaledBounds.CreateWithDpi(reader.ReadBigEndianUInt16(), nHeight, dpi.X, dpi.Y);
        }
    }

    /// <summary>
    /// Returns true when the segment has been consumed and the stream left at its end; otherwise
    /// the caller skips the segment by its length.
    /// </summary>
    private static bool TryReadApplicationSegment(ushort marker, ReaderAdapter reader, ref PointF dpi) {
        if (marker == 0xffe0) {
            ReadJfifResolution(reader, ref dpi);
            return true;
        }
        if (marker == 0xFFE1) {
            ReadExifResolution(reader, ref dpi);
            return true;
        }

        return false;
    }

    private static void ReadJfifResolution(ReaderAdapter reader, ref PointF dpi) {
        ushort nLength = reader.ReadBigEndianUInt16();
        // 7 bytes cover the identifier and the 2-byte version.
        reader.GetBaseStream().Seek(7, SeekOrigin.Current); // Identifier indicates "JFIF"+version
        short nResUnits = reader.ReadByte();
        ushort nXRes = reader.ReadBigEndianUInt16();
        ushort nYRes = reader.ReadBigEndianUInt16();

        // The value 1 indicates that values are dots per inch.
        // The value 2 indicates values are pixels per centimeter.
        // The value 0 indicates no provided resolution information
        switch (nResUnits) {
            case 1: dpi = new System.Drawing.PointF(nXRes, nYRes); break;
            // Pixels per centimetre times 2.54 gives pixels per inch; 118 px/cm becomes about
            // 299.7 dpi.
            case 2: dpi = new System.Drawing.PointF((float)(nXRes * 2.54), (float)(nYRes * 2.54)); break;
            case 0: break;
        }

        // 14 bytes have been consumed so far: length 2, identifier and version 7, units 1, and
        // both resolutions 4.
        reader.GetBaseStream().Seek(nLength - 14, SeekOrigin.Current);
    }

    /// <summary>
    /// Reads the Exif segment from the pic and do some simple parsing to retrieve the XRes and YRes properties from it.
    /// </summary>
    private static void ReadExifResolution(ReaderAdapter reader, ref PointF dpi) {
        //Read the beginning of the current Exif application segment
        long nCurPos = reader.GetBaseStream().Position;

        //Read the size of the current exif application segment
        ushort nLength = reader.ReadBigEndianUInt16();

        //Read the header. If it is an Exif header then start the parsing process
        string sHeader = new String(reader.ReadAsciiChars(6));
        // Only when the segment header matches is the TIFF structure parsed; otherwise dpi is left
        // unchanged.
        if (sHeader.StartsWith(StringDecoder2.GetString(1580218143))) {
            //Parse the TIFF structure that follows the header
            TiffMetadata tiff = new TiffMetadata(reader);

            // Resolution is taken only when both axes are positive, so a partial Exif value cannot
            // replace a JFIF value with zero.
            if (tiff.GetXResolution() > 0 && tiff.GetYResolution() > 0) {
                dpi = new System.Drawing.PointF((float)tiff.GetXResolution(), (float)tiff.GetYResolution());
            }
        }

        //Move the cursor to the end of the current Application segment for later segment reading by the controller
        reader.GetBaseStream().Position = nCurPos + nLength;
    }

    /// <summary>
    /// Parses TIFF image header and returns image info
    /// </summary>
    public static ScaledBounds LoadExifSize(byte[] data) {
        TiffMetadata wi = new TiffMetadata(data);

        return ScaledBounds.CreateWithDpi(wi.GetImageWidth(), wi.GetImageLength(),
            wi.GetXResolution(), wi.GetYResolution());
    }

    /// <summary>
    /// Parses Windows metafile header and returns image info
    /// </summary>
    public static ScaledBounds LoadFileSize(byte[] data) {
        // Standard metafiles have no bounds in their header, so their size comes from the page box
        // reader.
        if (IsIcon(data)) {
            return LoadFromPageBox(data);

        } else if (IsPlaceableMetafile(data)) {
            using (MemoryStream stream = new MemoryStream(data)) {
                BinaryReader reader = new BinaryReader(stream);
                MetricsHeader header = new MetricsHeader();
                header.ReadFrom(reader);

                RectangleF rect = header.GetBounds();
                ScaledBounds res = ScaledBounds.FromCorners((int)rect.Left, (int)rect.Top, (int)rect.Right, (int)rect.Bottom,
                    header.GetAdvanceWidth(), header.GetAdvanceWidth());

                // Bounds with both sides zero are treated as absent, and the page box is used
                // instead.
                if (res.GetWidth() > 0 || res.GetHeight() > 0) {
                    return res;
                }

                return LoadFromPageBox(data);
            }
        }

        // Reached only for data that is neither a standard nor a placeable metafile.
        throw new InvalidOperationException(StringDecoder2.GetString(1580251578));
    }

    private static ScaledBounds LoadFromPageBox(byte[] data) {
        PageBoxReader box = new PageBoxReader(data);

        ScaledBounds result = ScaledBounds.CreateWithDpi((int)box.GetSize().Width, (int)box.GetSize().Height,
            box.GetUnitWidth(), box.GetUnitHeight());
        return result;
    }

    /// <summary>
    /// Parses enhanced metafile header and returns image info
    /// </summary>
    public static ScaledBounds LoadRasterSize(byte[] data) {
        using (MemoryStream stream = new MemoryStream(data)) {
            BinaryReader reader = new BinaryReader(stream);

            FrameHeader frameHeader = new FrameHeader();
            frameHeader.Read(reader);

            Rectangle rect = frameHeader.GetBounds();
            return ScaledBounds.FromCorners(rect.Left, rect.Top, rect.Right, rect.Bottom,
                frameHeader.GetWidthMillimeters(), frameHeader.GetHeightMillimeters());
        }
    }

    /// <summary>
    /// Reads the PICT picture frame and returns image info
    /// </summary>
    public static ScaledBounds LoadBoundingBox(byte[] data) {
        using (MemoryStream stream = new MemoryStream(data)) {
            BinaryReader reader = new BinaryReader(stream);

            reader.ReadUInt16(); // picture size
            // The PICT frame is big-endian top, left, bottom, right. Each word is byte-swapped
            // after the little-endian read.
            int top = BitUtil.ReverseUInt16(reader.ReadUInt16());
            int left = BitUtil.ReverseUInt16(reader.ReadUInt16());
            int bottom = BitUtil.ReverseUInt16(reader.ReadUInt16());
            int right = BitUtil.ReverseUInt16(reader.ReadUInt16());

            // Sizes are taken as points and converted to rounded EMU.
            int width = UnitConversion.PointsToRoundedEmu((double)(right - left));
            int height = UnitConversion.PointsToRoundedEmu((double)(bottom - top));

            return ScaledBounds.FromCornersScaled(left, top, right, bottom, width, height);
        }
    }

    /// <summary>
    /// Prepends a placeable metafile header for the given bounds to a metafile
    /// </summary>
    public static byte[] WritePlaceableMetafile(byte[] metafile, ScaledBounds bounds) {
        using (MemoryStream stream = new MemoryStream()) {
            BinaryWriter writer = new BinaryWriter(stream, Encoding.Unicode);

            // The checksum is the XOR of the ten header words before it. The int values are XORed
            // whole and written back truncated to 16 bits.
            int nCheck = 0;
            writer.Write((ushort)0xCDD7); // key, low word
            nCheck ^= 0xCDD7;

            writer.Write((ushort)0x9AC6); // key, high word
            nCheck ^= 0x9AC6;
            writer.Write((short)0); // handle

            // Bounds and the dpi are written as shorts, so values outside the short range wrap.
            writer.Write((short)bounds.GetLeft());
            nCheck ^= bounds.GetLeft();
            writer.Write((short)bounds.GetTop());
            nCheck ^= bounds.GetTop();
            writer.Write((short)bounds.GetRight());
            nCheck ^= bounds.GetRight();
            writer.Write((short)bounds.GetBottom());
            nCheck ^= bounds.GetBottom();
            writer.Write((short)bounds.GetDpiX());
            nCheck ^= (int)bounds.GetDpiX();

            writer.Write((short)0); // reserved
            writer.Write((short)0); // reserved

            // The header is 22 bytes in total, the same length StripPlaceableHeader removes.
            writer.Write((ushort)nCheck); // write checksum
            writer.Write(metafile);
            return stream.ToArray();
        }
    }


    /// <summary>
    /// Strips the placeable header from a Windows metafile
    /// </summary>
    public static byte[] StripPlaceableHeader(byte[] data) {
        if (IsPlaceableMetafile(data)) {
            // 22 is the length of the placeable header written by WritePlaceableMetafile.
            byte[] result = new byte[data.Length - 22];
            Array.Copy(data, 22, result, 0, result.Length);
            return result;
        }

        return data;
    }

    /// <summary>
    /// Wraps a bitmap file into a Windows metafile that draws it
    /// </summary>
    public static byte[] WrapAsIcon(byte[] bitmap) {
        using (MemoryStream stream = new MemoryStream(bitmap)) {
            BinaryReader reader = new BinaryReader(stream);

            BitmapFileHeader2 fileHeader = new BitmapFileHeader2();
            fileHeader.ReadFrom(reader);

            BitmapHeader2 infoHeader = new BitmapHeader2();
            infoHeader.Read(reader);

            // Goes back to the start of the info header so the copy takes the whole DIB: header,
            // palette and pixels.
            stream.Seek(14, SeekOrigin.Begin);
            // Only the 14-byte file header is left out.
            byte[] source = new byte[bitmap.Length - 14];

            // read the device-independent bitmap
            stream.Read(source, 0, source.Length);

            // The record size is in words: 26 fixed bytes (6 of record header, 4 of ROP and 16 of
            // coordinates) plus the DIB, rounded up. A 1000-byte DIB gives 513.
            int nCbSize = ((source.Length + 26 + 1) / 2);
            using (MemoryStream out1 = new MemoryStream()) {
                BinaryWriter writer = new BinaryWriter(out1);

                writer.Write((ushort)0x0001); // memory metafile
                writer.Write((ushort)9); // header size in WORDs
                writer.Write((ushort)0x0300); // version 3.0
                // 30 words cover the 9-word header and the SetMapMode, SetWindowOrg, SetWindowExt,
                // SaveDC and SetStretchBltMode records. The 4 and 3 are RestoreDC and the end
                // record.
                writer.Write((uint)(30 + nCbSize + 4 + 3)); // size in WORDs
                writer.Write((ushort)0); // number of objects
                writer.Write((uint)(nCbSize)); // largest record in WORDs
                writer.Write((ushort)0); // unused

                writer.Write((uint)4);
                writer.Write((ushort)0x0103); // SetMapMode
                writer.Write((ushort)8); // MM_ANISOTROPIC

                writer.Write((uint)5);
                writer.Write((ushort)0x020B); // SetWindowOrg
                writer.Write((ushort)0);
                writer.Write((ushort)0);

                writer.Write((uint)5);
                writer.Write((ushort)0x020C); // SetWindowExt
                // WMF record parameters are stored in reverse order, so y comes before x. The
                // extent is one larger than the bitmap on each axis.
                writer.Write((ushort)(infoHeader.height + 1));
                writer.Write((ushort)(infoHeader.width + 1));

                writer.Write((uint)3);
                writer.Write((ushort)0x001E); // SaveDC

                writer.Write((uint)4);
                writer.Write((ushort)0x0107); // SetStretchBltMode
                writer.Write((ushort)4);

                writer.Write((uint)(nCbSize)); // record size
                writer.Write((ushort)0x0B41); // DIBStretchBlt
                writer.Write((uint)(0x00CC0020)); // ROP - SRCCOPY
                writer.Write((ushort)infoHeader.height); // source height
                writer.Write((ushort)infoHeader.width); // source width
                writer.Write((ushort)0); // source y
                writer.Write((ushort)0); // source x
                writer.Write((ushort)infoHeader.height); // destination height
                writer.Write((ushort)infoHeader.width); // destination width
                writer.Write((ushort)0); // destination y
                writer.Write((ushort)0); // destination x
                writer.Write(source); // the DIB

                // Records must end on a word boundary, matching the rounding up in nCbSize.
                if (UtilityHelpers.IsOdd(source.Length)) {
                    writer.Write((byte)0); // word align
                }

                writer.Write((uint)4);
                writer.Write((ushort)0x0127); // RestoreDC
                writer.Write((ushort)0xFFFF);
                writer.Write((uint)3);
                writer.Write((ushort)0); // end of file

                writer.Close();

                return out1.ToArray();
            }
        }
    }

    /// <summary>
    /// Generates the header and window setup records of a Windows metafile
    /// </summary>
    public static byte[] BuildIconHeader(int height, int width) {
        MemoryStream out1 = new MemoryStream();
        BinaryWriter writer = new BinaryWriter(out1);

        writer.Write((ushort)0x0001); // memory metafile
        writer.Write((ushort)9); // header size in WORDs
        writer.Write((ushort)0x0300); // version 3.0
        // 26 words are the 9-word header plus the four records below (4 + 5 + 5 + 3).
        writer.Write((uint)26); // size in WORDs
        writer.Write((ushort)0); // number of objects
        writer.Write((uint)5); // largest record in WORDs
        writer.Write((ushort)0); // unused

        writer.Write((uint)4);
        writer.Write((ushort)0x0103); // SetMapMode
        writer.Write((ushort)8); // MM_ANISOTROPIC

        writer.Write((uint)5);
        writer.Write((ushort)0x020B); // SetWindowOrg
        writer.Write((ushort)0);
        writer.Write((ushort)0);

        writer.Write((uint)5);
        writer.Write((ushort)0x020C); // SetWindowExt
        writer.Write((ushort)(height + 1));
        writer.Write((ushort)(width + 1));

        writer.Write((uint)3);
        writer.Write((ushort)0); // end of file
        writer.Close();

        byte[] result = out1.ToArray();
        return result;
    }

    /// <summary>
    /// Redraws the image as PNG at a resolution that keeps its pixel count within the limit
    /// </summary>
    public static byte[] ScaleImage(byte[] data) {
        ScaledBounds headerInfo = LoadImage(data);
        SizeF size = new SizeF((float)headerInfo.GetDpiX(), (float)headerInfo.GetDpiY());

        // A missing axis takes the other axis's value, and 96 is used when both are missing, so
        // the scaling below never divides by zero.
        if (size.Height == 0 && size.Width != 0) {
            size = new SizeF(size.Width, size.Width);
        }
        else if (size.Height != 0 && size.Width == 0) {
            size = new SizeF(size.Height, size.Height);
        }
        else if (size.Height == 0 && size.Width == 0) {
            size = new SizeF((float)96, 96);
        }

        return ScaleImage(data, size);
    }

    /// <summary>
    /// Redraws the image as PNG at a resolution that keeps its pixel count within the limit
    /// </summary>
    public static byte[] ScaleImage(byte[] data, SizeF dpi) {
        using (System.Drawing.Image imIn = System.Drawing.Image.FromStream(new MemoryStream(data))) {
            int nResolution = 300;
            int nWidth;
            int nHeight;

            // Starts at 300 dpi and halves the resolution while IsWithinPixelLimit reports more
            // than 20,971,520 pixels. For example, 4000x3000 at 96 dpi gives 12500x9375 at 300 and
            // 6250x4687 at 150, then 3125x2343 at 75, where the loop stops.
            while (true) {
                float nAspectRatio = nResolution / dpi.Height;
                float nWAspectRatio = nResolution / dpi.Width;

                nWidth = (int)(imIn.Size.Width * nWAspectRatio);
                nHeight = (int)(imIn.Size.Height * nAspectRatio);

                if (!IsWithinPixelLimit(nWidth, nHeight)) {
                    break;
                }
                nResolution /= 2;
            }

            // The target bitmap takes the computed size and the final resolution, so its physical
            // size matches the source.
            using (System.Drawing.Bitmap bmTemp = new System.Drawing.Bitmap(nWidth, nHeight)) {
                bmTemp.SetResolution(nResolution, nResolution);

                using (System.Drawing.Graphics grTemp = CreateGraphics(bmTemp)) {

                    grTemp.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                    // DrawImage at a point draws the source at its own resolution-based physical
                    // size, which fills the target at the chosen resolution.
                    grTemp.DrawImage(imIn, 0, 0);

                }
                using (var msTemp = new MemoryStream()) {
                    bmTemp.Save(msTemp, ImageFormat.Png);

                    return UtilityHelpers.ReadAllBytes(msTemp);

                }
            }
        }
    }

    public static System.Drawing.Graphics CreateGraphics(System.Drawing.Image image) {
        return System.Drawing.Graphics.FromImage(image);
    }

    public static bool IsWithinPixelLimit(int width, int height) {
        // Returns true when the product is above the limit; ScaleImage keeps halving the
        // resolution while this holds.
        return width * height > 20971520;
    }

    /// <summary>
    /// Converts pixels per meter into dots per inch
    /// </summary>
    internal static double PerMeterToDpi(int pixelsPerMeter) {
        // There are 39.37 inches per metre, so 3780 pixels per metre gives about 96.01 dpi.
        return pixelsPerMeter / 39.37007874015748;
    }

    /// <summary>
    /// Converts dots per inch into pixels per meter
    /// </summary>
    internal static int DpiToPerMeter(double dpi) {
        // The cast truncates: 96 dpi gives 3779, not 3780.
        return (int)(dpi * 39.37007874015748);
    }

    public static ImageKind2 DetectFormat(Stream stream) {
        ImageKind2 kind = default;

        // Stream.Length requires a seekable stream. Each check below rewinds the stream to 0
        // itself.
        if (stream == null || stream.Length == 0) {
            return ImageKind2.Unknown;
        }

        try {

            if (IsIcon(stream)) {
                kind = ImageKind2.Wmf;
                return kind;
            } else if (IsPlaceableMetafile(stream)) {
                kind = ImageKind2.Wmf;
                return kind;
            } else if (IsEnhancedMetafile(stream)) {
                kind = ImageKind2.Emf;
                return kind;
            } else if (HasSignature16(stream)) {
                kind = ImageKind2.Jpeg;
                return kind;
            } else if (HasDoubleSignature32(stream)) {
                kind = ImageKind2.Png;
                return kind;
            } else if (IsBitmap(stream)) {
                kind = ImageKind2.Bmp;
                return kind;
            } else if (IsTiff(stream)) {
                kind = ImageKind2.Pict;
                return kind;
            } else if (HasSignature24(stream)) {
                kind = ImageKind2.Gif;
                return kind;
            } else if (HasSignature32(stream)) {
                kind = ImageKind2.JpegXr;
                return kind;
            } else if (IsJpeg(stream)) {
                kind = ImageKind2.Tiff;
                return kind;
            }
        } catch (Exception) {
            // ignore errors during format detection
        }
        return ImageKind2.Unknown;
    }

    public static byte[] ReadAllBytes(Stream stream) {
        // The stream is rewound and its whole length read in one call.
        stream.Position = 0;
        byte[] result = new byte[stream.Length];
        stream.Read(result, 0, result.Length);
        return result;
    }

    public static ScaledBounds LoadImage(Stream stream) {
        // Detection moves the stream position; each loader sets the position it needs.
        stream.Position = 0;
        var result = LoadImage(stream, DetectFormat(stream));
        return result;
    }

    public static ScaledBounds LoadImage(Stream stream, ImageKind2 kind) {
        switch (kind) {
            case ImageKind2.Wmf:
                return LoadFileSize(stream);

            case ImageKind2.Emf:
                return LoadRasterSize(stream);

            case ImageKind2.Pict:
                return LoadBoundingBox(stream);

            case ImageKind2.Bmp:
                return LoadPlaceableMetafile(stream);

            case ImageKind2.Png:
                return LoadRiffChunks(stream);

            case ImageKind2.Jpeg:
                return LoadJpegSize(stream);

            case ImageKind2.Gif:
                return LoadHeaderSize(stream);

            case ImageKind2.Tiff:
                return LoadExifSize(stream);
        }

        // fallback for unknown formats
        return ScaledBounds.CreateWithDpi(100, 100, 96.0, 96.0);
    }

    /// <summary>
    /// Checks for a TIFF header.
    /// </summary>
    public static bool IsJpeg(Stream stream) {
        stream.Position = 0;

        bool result = TiffMetadata.IsTiffHeader(stream);
        return result;
    }

    /// <summary>
    /// Checks for the "II BC 01" signature.
    /// </summary>
    private static bool HasSignature32(Stream stream) {
        stream.Position = 0;
        return new BinaryReader(stream).ReadUInt32() == 0x01BC4949;
    }

    /// <summary>
    /// Checks for the FF D8 start-of-image marker.
    /// </summary>
    public static bool HasSignature16(Stream stream) {
        stream.Position = 0;

        if (new BinaryReader(stream).ReadUInt16() != 0xD8FF) {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Checks for the eight-byte PNG signature.
    /// </summary>
    public static bool HasDoubleSignature32(Stream stream) {
        stream.Position = 0;
        BinaryReader reader = new BinaryReader(stream);
        if (reader.ReadUInt32() != 0x474E5089) {
            return false;
        }

        if (reader.ReadUInt32() != 0x0A1A0A0D) {
            return false;
        }

        return true;
    }

    /// <summary>
    /// determines if image is BMP
    /// </summary>
    public static bool IsBitmap(Stream stream) {
        stream.Position = 0;
        BinaryReader reader = new BinaryReader(stream);
        if (reader.ReadUInt16() != 0x4d42) {
            return false;
        }
        uint nFileSize = reader.ReadUInt32();
        reader.ReadUInt32(); // reserved
        uint nOffBits = reader.ReadUInt32();
        if (nFileSize != 0) {
            if (nOffBits > nFileSize) {
                return false;
            }
        }

        // DIB header
        uint nHeaderSize = reader.ReadUInt32();
        bool bIsCore = nHeaderSize == 12;
        if (!bIsCore && nHeaderSize < 16) {
            return false;
        }
        if (bIsCore) {
            reader.ReadUInt32();
        } else {
            reader.ReadInt32();
            reader.ReadInt32();
        }
        if (reader.ReadUInt16() != 1) {
            return false;
        }
        uint nBitCount = reader.ReadUInt16();
        switch (nBitCount) {
            case 1:
            case 4:
            case 8:
            case 16:
            case 24:
            case 32:
                return true;
        }
        return false;

    }

    /// <summary>
    /// Checks for the "GIF" signature.
    /// </summary>
    public static bool HasSignature24(Stream stream) {
        stream.Position = 0;

        if ((new BinaryReader(stream).ReadInt32() & 0x00FFFFFF) != 0x464947) {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Checks for a PICT version opcode after the picture size and frame.
    /// </summary>
    public static bool IsTiff(Stream stream) {
        stream.Position = 0;
        BinaryReader reader = new BinaryReader(stream);
        reader.ReadUInt16();
        reader.ReadUInt16();
        reader.ReadUInt16();
        reader.ReadUInt16();
        reader.ReadUInt16();
        int version = BitUtil.ReverseUInt16(reader.ReadUInt16());
        if (version == 0x0111) {
            return true;
        }
        if (version == 0x0011 && BitUtil.ReverseUInt16(reader.ReadUInt16()) == 0x02FF) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Checks for a standard Windows metafile header.
    /// </summary>
    public static bool IsIcon(Stream stream) {
        stream.Position = 0;
        BinaryReader reader = new BinaryReader(stream);

        int nSig = reader.ReadInt16();
        if (nSig != 0 && nSig != 1) {
            return false;
        }
        if (reader.ReadInt16() != 9) {
            return false;
        }
        reader.ReadInt16();
        reader.ReadInt32();
        reader.ReadInt16();
        reader.ReadInt32();
        if (reader.ReadInt16() != 0) {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Checks for a placeable Windows metafile header.
    /// </summary>
    public static bool IsPlaceableMetafile(Stream stream) {
        stream.Position = 0;
        BinaryReader reader = new BinaryReader(stream);
        if (reader.ReadUInt32() != 0x9AC6CDD7) {
            return false;
        }
        if (reader.ReadInt16() != 0) {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Checks for an enhanced metafile header.
    /// </summary>
    public static bool IsEnhancedMetafile(Stream stream) {
        stream.Position = 0;
        BinaryReader reader = new BinaryReader(stream);
        if (reader.ReadUInt32() != 0x00000001) {
            return false;
        }

        reader.BaseStream.Position = 40;
        if (reader.ReadUInt32() != 0x464D4520) {
            return false;
        }

        return true;
    }

    /// <summary>
    /// determines if image is vector graphics
    /// </summary>
    public static bool IsVectorFormat(Stream stream) {
        bool result = IsVectorKind(DetectFormat(stream));
        return result;
    }


    /// <summary>
    /// Parses BMP header and returns image info
    /// </summary>
    public static ScaledBounds LoadPlaceableMetafile(Stream stream) {
        stream.Position = 0;
        // Skips the 14-byte file header to reach the info header.
        stream.Position = 14; // skip file header

        BinaryReader reader = new BinaryReader(stream);
        BitmapHeader2 infoHeader = new BitmapHeader2();
        infoHeader.Read(reader);

        return ScaledBounds.CreateWithDpi(
            infoHeader.width, Math.Abs(infoHeader.height),
            PerMeterToDpi(infoHeader.xPelsPerMeter), PerMeterToDpi(infoHeader.yPelsPerMeter));
    }

    /// <summary>
    /// Reads the GIF logical screen size and returns image info
    /// </summary>
    public static ScaledBounds LoadHeaderSize(Stream stream) {
        // The GIF width and height are little-endian words at offset 6; no resolution is stored.
        stream.Position = 6; // skip signature and version

        BinaryReader reader = new BinaryReader(stream);
        ushort width = reader.ReadUInt16();
        ushort height = reader.ReadUInt16();

        return ScaledBounds.CreateWithDpi(width, height, 0.0, 0.0);
    }

    /// <summary>
    /// Walks the PNG chunks and returns image size and resolution
    /// </summary>
    public static ScaledBounds LoadRiffChunks(Stream stream) {
        ReaderAdapter reader = new ReaderAdapter(stream);

        // skip the signature
        stream.Position = 8;

        bool bFound = false;
        int width = 0;
        int height = 0;
        double hdpi = 0;
        double vdpi = 0;

        while (!bFound && stream.Position < stream.Length) {
            uint chunkLength = reader.ReadBigEndianUInt32();
            string chunkType = new String(reader.ReadAsciiChars(4));

            if (chunkType == StringDecoder2.GetString(1580237190)) {
                width = reader.ReadBigEndianInt32();
                height = reader.ReadBigEndianInt32();
                // Steps back over the 8 bytes just read so the seek below still skips the whole
                // chunk.
                stream.Seek(-8L, SeekOrigin.Current);

            } else if (chunkType == StringDecoder2.GetString(1580218122)) {
                int unitsX = (int)reader.ReadBigEndianUInt32();
                int unitsY = (int)reader.ReadBigEndianUInt32();
                if (reader.ReadByte() == 1) {
                    hdpi = PerMeterToDpi(unitsX);
                    vdpi = PerMeterToDpi(unitsY);
                }

                bFound = true;

            } else if (chunkType == StringDecoder2.GetString(1580237211)) {
                bFound = true;
            }
            // Skips the chunk data plus its 4-byte CRC.
            stream.Seek(chunkLength + 0x04, SeekOrigin.Current);
        }

        return ScaledBounds.CreateWithDpi(width, height, hdpi, vdpi);
    }

    /// <summary>
    /// Parses JPEG image header and returns image info
    /// </summary>
    public static ScaledBounds LoadJpegSize(Stream stream) {
        stream.Position = 0;

        ReaderAdapter reader = new ReaderAdapter(stream);
        reader.ReadBigEndianUInt16();
        ushort nId = reader.ReadBigEndianUInt16();

        System.Drawing.PointF dpi = System.Drawing.PointF.Empty;

        // Stops at the first SOFn marker, with FFC4 and FFCC excluded as in the byte-array
        // overload.
        while ((nId & 0xFFF0) != 0xFFC0 || nId == 0xFFC4 || nId == 0xFFCC) {
            // skip 
            if (!TryReadApplicationSegment(nId, reader, ref dpi)) {
                ushort nLength = reader.ReadBigEndianUInt16();
                stream.Seek(nLength - 2, SeekOrigin.Current);
            }

            nId = reader.ReadBigEndianUInt16();
        }

        // Skips the frame length and precision bytes; the height comes before the width.
        stream.Seek(3, SeekOrigin.Current);
        int nHeight = reader.ReadBigEndianUInt16();
        return ScaledBounds.CreateWithDpi(reader.ReadBigEndianUInt16(), nHeight, dpi.X, dpi.Y);
    }

    /// <summary>
    /// Parses TIFF image header and returns image info
    /// </summary>
    public static ScaledBounds LoadExifSize(Stream stream) {
        stream.Position = 0;
        TiffMetadata wi = new TiffMetadata(new ReaderAdapter(stream));

        return ScaledBounds.CreateWithDpi(wi.GetImageWidth(), wi.GetImageLength(),
            wi.GetXResolution(), wi.GetYResolution());
    }

    /// <summary>
    /// Parses Windows metafile header and returns image info
    /// </summary>
    public static ScaledBounds LoadFileSize(Stream stream) {
        if (IsIcon(stream)) {
            return LoadFromPageBox(stream);

        } else if (IsPlaceableMetafile(stream)) {
            stream.Position = 0;
            BinaryReader reader = new BinaryReader(stream);
            MetricsHeader header = new MetricsHeader();
            header.ReadFrom(reader);
            RectangleF rect = header.GetBounds();
            ScaledBounds res = ScaledBounds.FromCorners((int)rect.Left, (int)rect.Top, (int)rect.Right, (int)rect.Bottom,
                header.GetAdvanceWidth(), header.GetAdvanceWidth());

            // Bounds with both sides zero fall back to the page box size.
            if (res.GetWidth() > 0 || res.GetHeight() > 0) {
                return res;
            }

            return LoadFromPageBox(stream);
        }

        throw new InvalidOperationException(StringDecoder2.GetString(1580251578));
    }

    private static ScaledBounds LoadFromPageBox(Stream stream) {
        // The page box reader parses from the start of the metafile.
        stream.Position = 0;
        PageBoxReader box = new PageBoxReader(stream);

        ScaledBounds result = ScaledBounds.CreateWithDpi((int)box.GetSize().Width, (int)box.GetSize().Height,
            box.GetUnitWidth(), box.GetUnitHeight());
        return result;
    }

    /// <summary>
    /// Parses enhanced metafile header and returns image info
    /// </summary>
    public static ScaledBounds LoadRasterSize(Stream stream) {
        stream.Position = 0;
        var reader = new BinaryReader(stream);

        FrameHeader frameHeader = new FrameHeader();
        frameHeader.Read(reader);

        Rectangle rect = frameHeader.GetBounds();
        return ScaledBounds.FromCorners(rect.Left, rect.Top, rect.Right, rect.Bottom,
            frameHeader.GetWidthMillimeters(), frameHeader.GetHeightMillimeters());
    }

    /// <summary>
    /// Reads the PICT picture frame and returns image info
    /// </summary>
    public static ScaledBounds LoadBoundingBox(Stream stream) {
        stream.Position = 0;
        BinaryReader reader = new BinaryReader(stream);

        reader.ReadUInt16(); // picture size
        // The frame words are big-endian and byte-swapped after reading.
        int top = BitUtil.ReverseUInt16(reader.ReadUInt16());
        int left = BitUtil.ReverseUInt16(reader.ReadUInt16());
        int bottom = BitUtil.ReverseUInt16(reader.ReadUInt16());
        int right = BitUtil.ReverseUInt16(reader.ReadUInt16());

        int width = UnitConversion.PointsToRoundedEmu((double)(right - left));
        int height = UnitConversion.PointsToRoundedEmu((double)(bottom - top));

        return ScaledBounds.FromCornersScaled(left, top, right, bottom, width, height);

    }

    /// <summary>
    /// Redraws the image as PNG at a resolution that keeps its pixel count within the limit
    /// </summary>
    public static Stream ScaleImage(Stream stream) {
        ScaledBounds headerInfo = LoadImage(stream);
        SizeF size = new SizeF((float)headerInfo.GetDpiX(), (float)headerInfo.GetDpiY());

        // Fills a missing axis from the other, with 96 used when both are zero, so the division
        // below cannot be by zero.
        if (size.Height == 0 && size.Width != 0) {
            size = new SizeF(size.Width, size.Width);
        }
        else if (size.Height != 0 && size.Width == 0) {
            size = new SizeF(size.Height, size.Height);
        }
        else if (size.Height == 0 && size.Width == 0) {
            size = new SizeF((float)96, 96);
        }

        stream.Position = 0;
        return ScaleImage(stream, size);
    }

    public static Stream ScaleImage(Stream stream, SizeF dpi) {
        using (System.Drawing.Image imIn = System.Drawing.Image.FromStream(stream)) {
            int nResolution = 300;
            int nWidth;
            int nHeight;

            // Halves the resolution from 300 while the pixel count is above 20,971,520.
            while (true) {
                float nAspectRatio = nResolution / dpi.Height;
                float nWAspectRatio = nResolution / dpi.Width;

                nWidth = (int)(imIn.Size.Width * nWAspectRatio);
                nHeight = (int)(imIn.Size.Height * nAspectRatio);

                if (!IsWithinPixelLimit(nWidth, nHeight)) {
                    break;
                }
                nResolution /= 2;
            }

            using (System.Drawing.Bitmap bmTemp = new System.Drawing.Bitmap(nWidth, nHeight)) {
                bmTemp.SetResolution(nResolution, nResolution);

                using (System.Drawing.Graphics grTemp = CreateGraphics(bmTemp)) {

                    grTemp.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                    grTemp.DrawImage(imIn, 0, 0);

                }
                // The PNG is written into a temporary file stream, which is returned with the
                // position left wherever Save ended.
                var result = new TempFileStream();
                bmTemp.Save(result, ImageFormat.Png);

                return result;
            }
        }
    }
}
