/*
 * Holds the fields of a font OS/2 metrics table, read in stream order by the constructor, with the
 * later fields gated by Version. Version 0 stops after WinDescent, version 1 adds the two code
 * page ranges, and version 2 or above also reads XHeight, CapHeight, DefaultChar, BreakChar and
 * MaxContext. Fields that are not read keep their default of zero. GetStyleFlags maps two
 * Selection bits to a FontStyle3 value.
 */
using System;

internal sealed class Os2Table2
{
    internal ushort Version;
    internal short AverageCharWidth;
    internal ushort WeightClass;
    internal ushort WidthClass;
    internal ushort TypeFlags;
    internal short SubscriptXSize;
    internal short SubscriptYSize;
    internal short SubscriptXOffset;
    internal short SubscriptYOffset;
    internal short SuperscriptXSize;

    internal short SuperscriptYSize;
    internal short SuperscriptXOffset;
    internal short SuperscriptYOffset;
    internal short StrikeoutSize;
    internal short StrikeoutPosition;
    internal short FamilyClass;
    /// <summary>
    /// Ten raw bytes read as one block and not interpreted here.
    /// </summary>
    internal byte[] Panose;
    internal uint UnicodeRange1;
    internal uint UnicodeRange2;
    internal uint UnicodeRange3;
    internal uint UnicodeRange4;
    /// <summary>
    /// Four raw bytes, kept exactly as read.
    /// </summary>
    internal byte[] VendorId;

    internal ushort Selection;

    internal ushort FirstCharIndex;
    internal ushort LastCharIndex;
    internal short TypoAscender;

    internal short TypoDescender;
    internal short TypoLineGap;
    internal ushort WinAscent;
    internal ushort WinDescent;
    internal uint CodePageRange1;
    internal uint CodePageRange2;
    internal short XHeight;

    internal short CapHeight;
    internal ushort DefaultChar;
    internal ushort BreakChar;
    internal ushort MaxContext;

    internal Os2Table2(BinaryStreamReader reader)
    {
        Version = reader.ReadUInt16();
        AverageCharWidth = reader.ReadInt16();
        WeightClass = reader.ReadUInt16();
        WidthClass = reader.ReadUInt16();
        TypeFlags = reader.ReadUInt16();
        SubscriptXSize = reader.ReadInt16();
        SubscriptYSize = reader.ReadInt16();
        SubscriptXOffset = reader.ReadInt16();
        SubscriptYOffset = reader.ReadInt16();
        SuperscriptXSize = reader.ReadInt16();

        SuperscriptYSize = reader.ReadInt16();
        SuperscriptXOffset = reader.ReadInt16();
        SuperscriptYOffset = reader.ReadInt16();
        StrikeoutSize = reader.ReadInt16();
        StrikeoutPosition = reader.ReadInt16();
        FamilyClass = reader.ReadInt16();
        // Each read advances the reader by that field's size, so changing a byte count or the
        // order of these reads shifts every later field.
        Panose = reader.ReadBytes(10);
        UnicodeRange1 = reader.ReadUInt32();
        // All versions hold the four range fields.
        UnicodeRange2 = reader.ReadUInt32();
        UnicodeRange3 = reader.ReadUInt32();
        UnicodeRange4 = reader.ReadUInt32();

        VendorId = reader.ReadBytes(4);
        Selection = reader.ReadUInt16();
        FirstCharIndex = reader.ReadUInt16();
        LastCharIndex = reader.ReadUInt16();
        TypoAscender = reader.ReadInt16();

        TypoDescender = reader.ReadInt16();
        TypoLineGap = reader.ReadInt16();
        WinAscent = reader.ReadUInt16();
        WinDescent = reader.ReadUInt16();
        // The version gate limits how far the reader moves, so a version 0 table does not consume
        // the bytes that come after it.
        if (Version > 0)
        {
            CodePageRange1 = reader.ReadUInt32();
            CodePageRange2 = reader.ReadUInt32();
            if (Version > 1)
            {
                XHeight = reader.ReadInt16();
                CapHeight = reader.ReadInt16();
                DefaultChar = reader.ReadUInt16();
                BreakChar = reader.ReadUInt16();
                MaxContext = reader.ReadUInt16();
            }
        }
    }

    internal FontStyle3 GetStyleFlags()
    {
        // Bit 0x1 maps to 2 and bit 0x20 maps to 1, and the two are ORed: Selection 0x21 gives 3,
        // 0x20 gives 1, and 0x40 gives 0.
        return (FontStyle3)(((Selection & 0x1) != 0 ? 2 : 0) | ((Selection & 0x20) != 0 ? 1 : 0));
    }
}
