/*
 * Parses a font header from an endian reader into read-only fields and turns its style flags into
 * a System.Drawing FontStyle. The constructor reads the fields in a fixed order and rejects the
 * input when the format version or the magic value differs from the expected constant.
 */
using System;
using Aspose.Diagram;
using System.Drawing;

namespace Aspose.Diagram {
internal sealed class FontHeader {
    internal readonly uint FormatVersion;

    internal readonly uint HeaderSize;

    internal readonly uint Checksum;

    internal readonly uint Magic;

    internal readonly ushort Weight;

    internal readonly ushort Charset;

    internal readonly short Ascent;

    internal readonly short Descent;

    internal readonly short LineGap;

    internal readonly short XHeight;

    internal readonly ushort StyleFlags;

    internal readonly ushort Family;

    internal readonly short CapHeight;

    internal readonly short Underline;

    internal readonly short Strikeout;

    /// <summary>
    /// Fields are read in stream order, so the order of these statements must match the layout.
    /// Both checks throw NotSupportedException before anything after them is read.
    /// </summary>
    internal FontHeader(EndianReader reader) {
        FormatVersion = reader.ReadUInt();
        if (FormatVersion != 65536u) {
            throw new NotSupportedException(StringTable.GetString2(-231348093));
        }
        HeaderSize = reader.ReadUInt();
        Checksum = reader.ReadUInt();
        Magic = reader.ReadUInt();
        if (Magic != 1594834165u) {
            throw new NotSupportedException(StringTable.GetString2(-231348360));
        }
        Weight = reader.ReadUShort();
        Charset = reader.ReadUShort();
        // Four 32-bit values between Charset and Ascent are read and discarded, which advances the
        // reader past 16 bytes.
        reader.ReadInt();
        reader.ReadInt();
        reader.ReadInt();
        reader.ReadInt();
        Ascent = reader.ReadShort();
        Descent = reader.ReadShort();
        LineGap = reader.ReadShort();
        XHeight = reader.ReadShort();
        StyleFlags = reader.ReadUShort();
        Family = reader.ReadUShort();
        CapHeight = reader.ReadShort();
        Underline = reader.ReadShort();
        Strikeout = reader.ReadShort();
    }

    /// <summary>
    /// Bits 0, 1 and 2 of StyleFlags map to Bold, Italic and Underline, and any other bits are
    /// ignored. For example, flags 5 give Bold | Underline, and 0 gives Regular.
    /// </summary>
    internal FontStyle GetFontStyle() {
        FontStyle result = FontStyle.Regular;
        result |= ((StyleFlags & 1u) == 0 ? FontStyle.Regular : FontStyle.Bold);
        result |= ((StyleFlags & 2u) != 0 ? FontStyle.Italic : FontStyle.Regular);
        result |= ((StyleFlags & 4u) != 0 ? FontStyle.Underline : FontStyle.Regular);
        return result;
    }
}
}
