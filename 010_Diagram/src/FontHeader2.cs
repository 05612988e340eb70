/*
 * Parses a fixed-layout binary font header from an EndianReader, one field at a time in
 * declaration order, and maps its style bits to a System.Drawing FontStyle. The three extent
 * values are read only when the first field is nonzero; otherwise they stay zero and the next read
 * starts right after Timestamp. The trailing block from the checksum onward is optional: if the
 * reader fails partway, the values read so far are kept and the rest stay zero. No other read is
 * guarded, so a stream that ends earlier makes construction fail.
 */
using System.Drawing;
internal sealed class FontHeader2 {
    internal readonly ushort FlagCount;
    internal readonly short Ascent;
    internal readonly ushort Descent;
    internal readonly ushort LineGap;
    internal readonly ushort Leading;
    internal readonly short Kerning;
    internal readonly short Spacing;
    internal readonly short OffsetX;
    internal readonly short OffsetY;
    internal readonly short ScaleX;
    internal readonly short ScaleY;
    internal readonly short SkewX;
    internal readonly short SkewY;
    internal readonly short ShiftX;
    internal readonly short ShiftY;
    internal readonly short Rotation;
    internal readonly byte[] Reserved;
    internal readonly uint Timestamp;
    internal readonly uint ExtentX;
    internal readonly uint ExtentY;
    internal readonly uint ExtentZ;
    internal readonly byte[] Padding;
    internal readonly ushort StyleFlags;
    internal readonly ushort Weight;
    internal readonly ushort Charset;
    internal readonly short Baseline;
    internal readonly short Ascender;
    internal readonly short Descender;
    internal readonly ushort Coverage;
    internal readonly ushort Variant;
    internal readonly uint Checksum;
    internal readonly uint Signature;
    internal readonly short Left;
    internal readonly short Top;
    internal readonly ushort Right;
    internal readonly ushort Bottom;
    internal readonly ushort Extra;
    internal FontHeader2(EndianReader reader) {
        FlagCount = reader.ReadUShort();
        Ascent = reader.ReadShort();
        Descent = reader.ReadUShort();
        LineGap = reader.ReadUShort();
        Leading = reader.ReadUShort();
        Kerning = reader.ReadShort();
        Spacing = reader.ReadShort();
        OffsetX = reader.ReadShort();
        OffsetY = reader.ReadShort();
        ScaleX = reader.ReadShort();
        ScaleY = reader.ReadShort();
        SkewX = reader.ReadShort();
        SkewY = reader.ReadShort();
        ShiftX = reader.ReadShort();
        ShiftY = reader.ReadShort();
        Rotation = reader.ReadShort();
        // Ten bytes are kept as a raw array; consuming them positions the reader at Timestamp.
        Reserved = reader.ReadBytes(10);
        Timestamp = reader.ReadUInt();
        // When FlagCount is zero the extents are absent from the stream, so skipping their reads
        // keeps Padding and every later field at the right offset.
        if (FlagCount > 0) {
            ExtentX = reader.ReadUInt();
            ExtentY = reader.ReadUInt();
            ExtentZ = reader.ReadUInt();
        } else {
            ExtentX = 0u;
            ExtentY = 0u;
            ExtentZ = 0u;
        }
        Padding = reader.ReadBytes(4);
        StyleFlags = reader.ReadUShort();
        Weight = reader.ReadUShort();
        Charset = reader.ReadUShort();
        Baseline = reader.ReadShort();
        Ascender = reader.ReadShort();
        Descender = reader.ReadShort();
        Coverage = reader.ReadUShort();
        Variant = reader.ReadUShort();
        // Locals hold the optional tail so that each readonly field is assigned exactly once after
        // the try, whether or not the reads succeeded.
        uint checksum = 0u;
        uint signature = 0u;
        short left = 0;
        short top = 0;
        ushort right = 0;
        ushort bottom = 0;
        ushort extra = 0;
        // Any exception from these reads, such as running out of data, is swallowed, leaving the
        // remaining locals at zero.
        try {
            checksum = reader.ReadUInt();
            signature = reader.ReadUInt();
            left = reader.ReadShort();
            top = reader.ReadShort();
            right = reader.ReadUShort();
            bottom = reader.ReadUShort();
            extra = reader.ReadUShort();
        } catch {
        }
        Checksum = checksum;
        Signature = signature;
        Left = left;
        Top = top;
        Right = right;
        Bottom = bottom;
        Extra = extra;
    }
    /// <summary>
    /// Bit 0x1 gives italic, 0x2 underline, 0x10 strikeout and 0x20 bold; all other bits are
    /// ignored. For example, StyleFlags 0x23 gives Bold | Underline | Italic, and 0x0C gives
    /// Regular.
    /// </summary>
    internal FontStyle GetFontStyle() {
        FontStyle fontStyle = FontStyle.Regular;
        fontStyle |= (((StyleFlags & 1) != 0) ? FontStyle.Italic : FontStyle.Regular);
        fontStyle |= (((StyleFlags & 2) != 0) ? FontStyle.Underline : FontStyle.Regular);
        fontStyle |= (((StyleFlags & 0x10) != 0) ? FontStyle.Strikeout : FontStyle.Regular);
        fontStyle |= (((StyleFlags & 0x20) != 0) ? FontStyle.Bold : FontStyle.Regular);
        return fontStyle;
    }
}
