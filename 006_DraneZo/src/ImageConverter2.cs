/// <summary>
/// Makes image bytes acceptable to later code. EnsureSupported keeps bytes whose detected kind is
/// 4, 5 or 8 and whose content passes the matching check, and re-encodes anything else through
/// EncodeImage. It returns embedded fallback bytes if either step throws. EncodeImage writes kinds
/// 4, 5 and 8 as they are and kind 7 as kind 5. Other images become kind 5 when they have alpha, or
/// JPEG otherwise.
/// </summary>
internal static class ImageConverter2
{
    internal static byte[] EncodeImage(ManagedImage a)
    {
        System.IO.MemoryStream memoryStream = new System.IO.MemoryStream();
        switch (a.GetImageKind())
        {
            case (ImageKind2)4:
            case (ImageKind2)5:
            case (ImageKind2)8:
                a.Save7(memoryStream, a.GetImageKind());
                break;
            case (ImageKind2)7:
                a.Save7(memoryStream, (ImageKind2)5);
                break;
            default:
                if (System.Drawing.Image.IsAlphaPixelFormat(((System.Drawing.Image)a.GetBitmap()).PixelFormat))
                {
                    a.Save7(memoryStream, (ImageKind2)5);
                }
                else
                {
                    // JPEG at quality 100, reached only for images without an alpha pixel format.
                    a.SaveJpeg(memoryStream, 100);
                }

                break;
        }
        // ToArray returns only the bytes up to the stream length.
        return memoryStream.ToArray();
    }

    internal static byte[] EnsureSupported(byte[] a)
    {
        try
        {
            if (IsSupportedFormat(a))
            {
                return a;
            }

            using ManagedImage image = new ManagedImage(a);
            return EncodeImage(image);
        }
        catch
        {
            return UtilityHelpers.ReadEmbeddedBytes();
        }
    }

    private static bool IsSupportedFormat(byte[] a)
    {
        switch (ImageUtilities.DetectFormat(a))
        {
            case (ImageKind2)4:
                return IsJpeg(a);
            case (ImageKind2)5:
                return IsRiffContainer(a);
            case (ImageKind2)8:
                return IsSupportedBitmap(a);
            default:
                return false;
        }
    }

    internal static bool IsJpeg(byte[] a)
    {
        using System.IO.MemoryStream memoryStream = new System.IO.MemoryStream(a);
        ReaderAdapter reader = new ReaderAdapter(memoryStream);
        // The first 16-bit word is skipped; scanning starts at the second.
        reader.ReadBigEndianUInt16();
        ushort num = reader.ReadBigEndianUInt16();
        // The loop stops with false at a marker from 0xFFC0 to 0xFFCF other than 0xFFC4 and
        // 0xFFCC, and returns true on 0xFFE0 to 0xFFE2 or 0xFFED to 0xFFEE; any other marker is
        // skipped using its length word.
        while ((num & 0xFFF0) != 65472 || num == 65476 || num == 65484)
        {
            if ((uint)(num - 65504) <= 2u || (uint)(num - 65517) <= 1u)
            {
                return true;
            }

            ushort num2 = reader.ReadBigEndianUInt16();
            // The length counts its own two bytes, so a length of 16 skips 14 more.
            memoryStream.Seek(num2 - 2, System.IO.SeekOrigin.Current);
            num = reader.ReadBigEndianUInt16();
        }
        return false;
    }

    internal static bool IsRiffContainer(byte[] a)
    {
        using System.IO.MemoryStream memoryStream = new System.IO.MemoryStream(a);
        ReaderAdapter reader = new ReaderAdapter(memoryStream);
        // Records are read from offset 8 while at least 8 bytes remain, each then skipping its
        // size plus 4 more bytes; only the first and last tags are kept and compared.
        memoryStream.Position = 8L;
        string text = string.Empty;
        string text2 = string.Empty;
        bool flag = true;
        while (memoryStream.Position <= memoryStream.Length - 8)
        {
            uint num = reader.ReadBigEndianUInt32();
            string text3 = new string(reader.ReadAsciiChars(4));
            if (flag)
            {
                text2 = text3;
                flag = false;
            }

            text = text3;
            memoryStream.Seek(num + 4u, System.IO.SeekOrigin.Current);
        }

        return text2 == StringDecoder2.GetString(1580237190) && text == StringDecoder2.GetString(1580237211);
    }

    internal static bool IsSupportedBitmap(byte[] a)
    {
        TiffMetadata metadata = new TiffMetadata(a);
        return metadata.IsSupportedLayout();
    }
}
