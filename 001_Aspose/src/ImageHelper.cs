/// <summary>
/// Turns image bytes into a form the rest of the code accepts. JPEG, PNG and TIFF data that pass a
/// structural check are returned as they are. Anything else is decoded with bmq and re-encoded by
/// ConvertStream. The check sniffs the type with ImageLoader.DetectImageType and then walks that
/// format's own structure. Any exception during checking or conversion makes ConvertImage return
/// resource bytes instead.
/// </summary>
internal sealed class ImageHelper {
    private ImageHelper() {
    }

    internal static byte[] ConvertImage(byte[] data) {
        try {
            if (IsSupportedImage(data)) {
                return data;
            }

            using (bmq image = new bmq(data)) {
                return ConvertStream(image);
            }
        }
        catch {
            // Reached on any exception from detection, validation or re-encoding, so callers get
            // resource bytes instead of an error.
            return ResourceLoader3.bmws(StringTable.xjd(-301294425));
        }
    }

    internal static byte[] ConvertStream(bmq image) {
        System.IO.MemoryStream stream = new System.IO.MemoryStream();
        Aspose.Cells.Drawing.ImageType type = image.aalq();
        // Jpeg, Tiff and Png are written back in their detected type, Gif is re-encoded as Png,
        // and every other type goes through the aaln overload that takes 100.
        if (((type != Aspose.Cells.Drawing.ImageType.Jpeg) && (type != Aspose.Cells.Drawing.ImageType.Tiff)) && (type != Aspose.Cells.Drawing.ImageType.Png)) {
            if (type == Aspose.Cells.Drawing.ImageType.Gif) {
                image.aaln(stream, Aspose.Cells.Drawing.ImageType.Png);
            }
            else {
                image.aaln(stream, 100);
            }
        }
        else {
            image.aaln(stream, image.aalq());
        }

        return StreamUtilities.ReadStreamBytes(stream, false);
    }

    private static bool IsSupportedImage(byte[] data) {
        switch (ImageLoader.DetectImageType(data)) {
            case Aspose.Cells.Drawing.ImageType.Jpeg:
                return IsValidJpeg(data);
            case Aspose.Cells.Drawing.ImageType.Png:
                return IsValidPng(data);
            case Aspose.Cells.Drawing.ImageType.Tiff:
                return IsValidTiff(data);
        }

        return false;
    }

    internal static bool IsValidJpeg(byte[] data) {
        System.IO.MemoryStream stream = new System.IO.MemoryStream(data);
        using (stream) {
            LittleEndianReader reader = new LittleEndianReader(stream);
            // Skips the first two bytes, then hops from marker to marker. The length read after
            // each marker counts its own two bytes, which is why the seek is length - 2.
            reader.ReadUInt16Le();
            ushort startSegment = reader.ReadUInt16Le();
            while (((startSegment & 65520) != 65472) ||
                   ((startSegment == 65476) || (startSegment == 65484))) {
                // Unsigned subtraction turns each test into a range check: 65505 - 65504 is 1 and
                // passes, while 65503 wraps to a huge value and fails. So true comes for markers
                // 65504 to 65506 and 65517 to 65518, and the loop ends with false at the first
                // marker that masks to 65472 other than 65476 or 65484.
                if (((startSegment - 65504u) <= 2u) || ((startSegment - 65517u) <= 1u)) {
                    return true;
                }

                ushort length = reader.ReadUInt16Le();
                stream.Seek(length - 2,
                           System.IO.SeekOrigin.Current);
                startSegment = reader.ReadUInt16Le();
            }

            return false;
        }
    }

    internal static bool IsValidPng(byte[] data) {
        System.IO.MemoryStream stream = new System.IO.MemoryStream(data);
        using (stream) {
            LittleEndianReader reader = new LittleEndianReader(stream);
            stream.Position = 8L;
            string str = string.Empty;
            string str2 = string.Empty;
            bool flag = true;
            // Runs while at least 8 bytes remain for a chunk's length and type; only the first and
            // the last type names are kept.
            while (stream.Position <= (stream.Length - 8L)) {
                uint num = reader.ReadUInt32Le();
                string str3 = new string(reader.ReadChars(4));
                if (flag) {
                    str = str3;
                    flag = false;
                }

                str2 = str3;
                // Skips the chunk data plus its 4-byte CRC. ReadUInt32Le swaps the bytes, so the
                // length is read big-endian, as PNG stores it.
                stream.Seek(num + 4u, System.IO.SeekOrigin.Current);
            }

            // The data counts as valid only when the first and last chunk types seen equal two
            // fixed names.
            return ((str == StringTable.xjd(-301250013)) && (str2 == StringTable.xjd(-301237921)));
        }
    }

    internal static bool IsValidTiff(byte[] data) {
        hqb reader = new hqb(data);
        return reader.bjfl();
    }
}
