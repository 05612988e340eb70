/*
 * Parses a TrueType head table from a big-endian reader in a single pass inside the constructor.
 * It checks the version and the magic number first and throws NotSupportedException if either
 * differs. The remaining fields are then read in table order, and GetFontStyle maps the MacStyle
 * bits to a System.Drawing FontStyle.
 */
using System;
using System.Drawing;

/// <summary>
/// Reads the TrueType font header table.
/// </summary>
internal sealed class FontHeaderTable2
{
    internal UInt32 Version;
    internal UInt32 FontRevision;
    internal UInt32 ChecksumAdjustment;
    internal UInt32 MagicNumber;

    internal UInt16 Flags;
    internal UInt16 UnitsPerEm;
    internal Int16 XMin;
    internal Int16 YMin;

    internal short XMax;

    internal short YMax;

    internal ushort MacStyle;

    internal ushort LowestRecPpem;

    internal short FontDirectionHint;

    internal short IndexToLocFormat;

    internal short GlyphDataFormat;

    internal FontHeaderTable2(ReaderAdapter reader)
    {
        // The reads must stay in this exact order, because each one consumes the next bytes of the
        // table.
        Version = reader.ReadBigEndianUInt32();
        // version should be 0x00010000
        if (Version != 65536U)
        {
            throw new NotSupportedException(StringDecoder2.GetString(1580365289));
        }
        FontRevision = reader.ReadBigEndianUInt32();
        ChecksumAdjustment = reader.ReadBigEndianUInt32();
        MagicNumber = reader.ReadBigEndianUInt32();
        // This value is 0x5F0F3CF5, the fixed head-table magic number; a mismatch means the bytes
        // are not a head table.
        const uint HeadMagic = 0x5f0f3cf5u;
        // magic must be 0x5F0F3CF5
        if (MagicNumber != HeadMagic)
        {
            throw new NotSupportedException(StringDecoder2.GetString(1580365188));
        }

        Flags = reader.ReadBigEndianUInt16();
        UnitsPerEm = reader.ReadBigEndianUInt16();

        // These four 32-bit reads discard 16 bytes, namely the table's created and modified
        // timestamps, which are two 64-bit values, so that the bounding box is read from the
        // correct offset.
        reader.ReadBigEndianInt32();
        reader.ReadBigEndianInt32();
        reader.ReadBigEndianInt32();
        reader.ReadBigEndianInt32();

        XMin = reader.ReadBigEndianInt16();
        YMin = reader.ReadBigEndianInt16();
        XMax = reader.ReadBigEndianInt16();
        YMax = reader.ReadBigEndianInt16();
        MacStyle = reader.ReadBigEndianUInt16();
        LowestRecPpem = reader.ReadBigEndianUInt16();
        FontDirectionHint = reader.ReadBigEndianInt16();
        IndexToLocFormat = reader.ReadBigEndianInt16();
        GlyphDataFormat = reader.ReadBigEndianInt16();

    }

    /// <summary>
    /// Each of the low three bits maps to one flag, and higher bits are ignored. For example,
    /// MacStyle 3 gives Bold | Italic, and 0 gives Regular.
    /// </summary>
    internal FontStyle GetFontStyle()
    {
        int style = 0;
        if ((this.MacStyle & 1) != 0)
            style |= (int)FontStyle.Bold;
        if ((this.MacStyle & 2) != 0)
            style |= (int)FontStyle.Italic;
        if ((this.MacStyle & 4) != 0)
            style |= (int)FontStyle.Underline;
        return (FontStyle)style;
    }
}
