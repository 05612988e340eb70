/*
 * Static helpers for TIFF tag entries: the byte size of an IFD, text decoding and encoding chosen
 * per tag, and reading, writing or shifting the offset or small value stored in an entry.
 * ReadValueOffset and WriteValueOffset share one rule for where the value lives, and OffsetValue
 * chains them.
 */
using System;

using GalnoRas.Metadata.Exceptions;
using GalnoRas.Metadata.Formats.Image;

internal static class TiffValueHelper
{
    #region Constants

    /// <summary>
    /// Tags not listed fall back to DefaultEncoding.
    /// </summary>
    private static readonly System.Collections.Generic.Dictionary<TiffTagID, System.Text.Encoding> Encodings = new System.Collections.Generic.Dictionary<TiffTagID, System.Text.Encoding>()
    {
        { TiffTagID.Xmp, System.Text.Encoding.UTF8 }
    };

    public static readonly System.Text.Encoding DefaultEncoding = System.Text.Encoding.UTF8;

    public static readonly TiffTagID[] OffsetTags = new TiffTagID[] { TiffTagID.StripOffsets, TiffTagID.TileOffsets };

    public static readonly TiffTagID[] ByteCountTags = new TiffTagID[] { TiffTagID.StripByteCounts, TiffTagID.TileByteCounts };

    public static readonly TiffTagID[] IfdPointerTags = new TiffTagID[] { TiffTagID.ExifIfd, TiffTagID.GpsIfd, TiffTagID.InteroperabilityIfd };

    #endregion

    #region Static Methods

    /// <summary>
    /// An IFD takes a 2-byte entry count, 12 bytes per entry and a 4-byte next-IFD offset; for 10
    /// entries that is 2 + 120 + 4 = 126.
    /// </summary>
    public static uint GetEntrySize(ushort offsetsCount)
    {
        sbyte sizeOfByteCountAndSizeOfOffsert = 2;
        ushort numberOfFields = offsetsCount;
        sbyte sizeOfOffset = 4;

        return (uint)(sizeOfByteCountAndSizeOfOffsert + (numberOfFields * 12) + sizeOfOffset);
    }

    public static string ReadAsciiValue(TiffTagEntry tag)
    {
        // Only Ascii, Byte and Undefined tags are accepted as text.
        if (tag.GetTagType() != TiffTagType.Ascii && tag.GetTagType() != TiffTagType.Byte && tag.GetTagType() != TiffTagType.Undefined)
        {
            throw new GalnoRasMetadataException(StringTable.GetTagName(-510299385), new ArgumentOutOfRangeException(StringTable.GetTagName(-510282729)));
        }

        ArgumentGuard.ThrowIfNull(tag.GetData(), StringTable.GetTagName(-510299424));

        System.Text.Encoding encoding = GetEncoding(tag.GetTagId());

        // Trailing NUL terminators are trimmed from the decoded text.
        return encoding.GetString(tag.GetData()).TrimEnd('\0');
    }

    public static byte[] EncodeValue(TiffTagID tagID, string value)
    {
        System.Text.Encoding encoding = GetEncoding(tagID);
        // No NUL terminator is appended here.
        byte[] data = encoding.GetBytes(value);
        return data;
    }

    public static void OffsetValue(TiffTagEntry tag, long value, ByteOrderConverter bb)
    {
        uint val = ReadValueOffset(tag, bb);

        // The delta may be negative; the sum is cast back to uint, so a stored 100 shifted by 16
        // becomes 116.
        WriteValueOffset(tag, bb, (uint)(val + value));
    }

    public static uint ReadValueOffset(TiffTagEntry tag, ByteOrderConverter bb)
    {
        // An external tag's value bytes hold a 4-byte pointer whatever the unit size; inline
        // values are read as 16 or 32 bits by unit size, and any other unit size throws.
        if (tag.IsExternal())
        {
            // Pointer to data
            return bb.ReadUInt32Copy(tag.GetValueBytes());
        }
        else if (tag.GetUnitSize() == 2u/*sizeof(ushort)*/)
        {
            return bb.ReadUInt16Copy(tag.GetValueBytes());
        }
        else if (tag.GetUnitSize() == 4u/*sizeof(uint)*/)
        {
            return bb.ReadUInt32Copy(tag.GetValueBytes());
        }
        else
        {
            throw new GalnoRasMetadataException(StringTable.GetTagName(-510299397), new ArgumentOutOfRangeException(StringTable.GetTagName(-510282729)));
        }
    }

    public static void WriteValueOffset(TiffTagEntry tag, ByteOrderConverter bb, uint value)
    {
        if (tag.IsExternal())
        {
            // Pointer to data
            tag.SetValueBytesField(bb.GetBytes(value));
            return;
        }
        else if (tag.GetUnitSize() == 2u/*sizeof(ushort)*/)
        {
            // A 2-byte slot cannot hold values above 0xFFFF, so 70000 throws.
            if ((value & 0xffff0000) != 0)
            {
                throw new GalnoRasMetadataException(StringTable.GetTagName(-510299426), new ArgumentOutOfRangeException(StringTable.GetTagName(-510266934)));
            }

            // Only the first two value bytes are overwritten, in place, while the 4-byte and
            // pointer cases replace the whole field.
            System.Array.Copy(bb.GetBytes((ushort)value), tag.GetValueBytes(), 2);
            return;
        }
        else if (tag.GetUnitSize() == 4u/*sizeof(uint)*/)
        {
            tag.SetValueBytesField(bb.GetBytes(value));
            return;
        }
        else
        {
            throw new GalnoRasMetadataException(StringTable.GetTagName(-510299397), new ArgumentOutOfRangeException(StringTable.GetTagName(-510282729)));
        }
    }

    private static System.Text.Encoding GetEncoding(TiffTagID tagID)
    {
        System.Text.Encoding encoding;
        if (!Encodings.TryGetValue(tagID, out encoding))
        {
            encoding = DefaultEncoding;
        }

        return encoding;
    }
    #endregion
}
