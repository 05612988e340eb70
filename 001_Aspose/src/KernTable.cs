/*
 * Parses and re-serializes a font table. Its header holds a 32-bit version, the italic angle,
 * underline position and thickness, a fixed-pitch flag and four memory-size fields. For version
 * 0x00020000 the header is followed by a glyph count, one name index per glyph and a run of
 * length-prefixed ASCII names. Fields are read with a little-endian reader and written with a
 * big-endian writer, in the same order. Remap zeroes the memory fields and rebuilds the index
 * array and name list so that only names still referenced survive. The constructor, WriteFields
 * and Remap throw for any version other than 0x00010000, 0x00020000 and 0x00030000.
 */
using System;
using System.Text;

internal sealed class KernTable : RecordBase4
{
    private readonly int version;
    private readonly int italicAngle;
    private readonly short underlinePosition;
    private readonly short underlineThickness;
    private readonly int isFixedPitch;
    private int minMemType42;
    private int maxMemType42;
    private int minMemType1;
    private int maxMemType1;
    private int glyphCount;
    private int[] glyphNameIndices;
    private System.Collections.ArrayList glyphNames;

    internal KernTable(LittleEndianReader reader, int length)
    {
        // start marks the table's first byte so the name loop can stop at start + length; length
        // must therefore include the header.
        long start = reader.GetStream().Position;
        version = reader.ReadInt32Le();
        italicAngle = reader.ReadInt32Le();
        underlinePosition = reader.ReadInt16Le();
        underlineThickness = reader.ReadInt16Le();
        isFixedPitch = reader.ReadInt32Le();
        minMemType42 = reader.ReadInt32Le();
        maxMemType42 = reader.ReadInt32Le();
        minMemType1 = reader.ReadInt32Le();
        maxMemType1 = reader.ReadInt32Le();
        int format = version;
        switch (format)
        {
            // 131072 is 0x00020000, the only version with glyph data. Names are read until the
            // stream reaches the table's end rather than by count, so glyphNames may hold more or
            // fewer entries than glyphCount.
            case 131072:
                glyphCount = reader.ReadUInt16Le();
                glyphNameIndices = new int[glyphCount];
                for (int index = 0; index < glyphNameIndices.Length; index++)
                {
                    ushort nameIndex = reader.ReadUInt16Le();
                    glyphNameIndices[index] = nameIndex;
                }
                glyphNames = new System.Collections.ArrayList(glyphCount);
                while (reader.GetStream().Position < start + length)
                {
                    glyphNames.Add(ReadPascalString(reader));
                }
                return;
            default:
                throw new System.InvalidOperationException(StringTable.GetString(-301301263));
            // 0x00010000 and 0x00030000 end after the header and leave the glyph fields null and
            // zero.
            case 65536:
            case 196608:
                return;
        }
    }

    internal override void WriteFields(BigEndianWriter writer)
    {
        writer.WriteInt32(version);
        writer.WriteInt32(italicAngle);
        writer.WriteInt16(underlinePosition);
        writer.WriteInt16(underlineThickness);
        writer.WriteInt32(isFixedPitch);
        writer.WriteInt32(minMemType42);
        writer.WriteInt32(maxMemType42);
        writer.WriteInt32(minMemType1);
        writer.WriteInt32(maxMemType1);
        int index;
        int format = version;
        switch (format)
        {
            case 131072:
                // Writes the count, indices and names exactly as the constructor read them or as
                // Remap rebuilt them, so a round trip keeps their order.
                writer.WriteInt16(glyphCount);
                foreach (int nameIndex in glyphNameIndices)
                {
                    writer.WriteInt16(nameIndex);
                }
                for (index = 0; index < glyphNames.Count; index++)
                {
                    WritePascalString((string)glyphNames[index], writer);
                }
                return;
            default:
                throw new System.InvalidOperationException(StringTable.GetString(-301301263));
            case 65536:
            case 196608:
                return;
        }
    }

    internal void Remap(SortedIntMap map, bool keepAll)
    {
        minMemType42 = 0;
        maxMemType42 = 0;
        minMemType1 = 0;
        maxMemType1 = 0;
        switch (version)
        {
            case 131072:
                RemapGlyphNames(map, keepAll);
                return;
            default:
                throw new System.InvalidOperationException(StringTable.GetString(-301301263));
            case 65536:
            case 196608:
                return;
        }
    }

    private void RemapGlyphNames(SortedIntMap map, bool keepAll)
    {
        int index;
        // With keepAll the array keeps the old glyph count; otherwise it has one slot per mapped
        // glyph. Slots that no pair writes stay 0. Every new glyph number must be below this size,
        // and every old one below the old index count.
        int[] indices = new int[keepAll ? glyphNameIndices.Length : map.GetCount()];
        int nameIndex;
        System.Collections.ArrayList names = new System.Collections.ArrayList();
        for (index = 0; index < map.GetCount(); index++)
        {
            int newGlyph;
            int oldGlyph = map.GetKeyAt(index);
            newGlyph = (int)map.GetValueAt(index);
            nameIndex = glyphNameIndices[oldGlyph];
            // Indices under 258 do not point into glyphNames and are copied unchanged; higher ones
            // are rebased into the new list. Example: old index 261 reads glyphNames[3], and if it
            // is the first name added here it becomes 258. A name used by two glyphs is appended
            // twice.
            if (nameIndex < 258)
            {
                indices[newGlyph] = (ushort)nameIndex;
            }
            else
            {
                string name = (string)glyphNames[nameIndex - 258];
                int added = names.Add(name);
                indices[newGlyph] = (ushort)(added + 258);
            }
        }
        glyphCount = (ushort)indices.Length;
        glyphNameIndices = indices;
        glyphNames = names;
    }

    /// <summary>
    /// Reads one length byte (0 to 255), then that many bytes decoded as ASCII.
    /// </summary>
    private static string ReadPascalString(LittleEndianReader reader)
    {
        int length = reader.ReadUInt8();
        byte[] bytes = reader.ReadBytes(length);
        return System.Text.Encoding.ASCII.GetString(bytes);
    }

    private static void WritePascalString(string text, BigEndianWriter writer)
    {
        // The length has to fit in the single prefix byte. ASCII encoding gives one byte per
        // character, so the byte count equals the text length.
        if (text.Length > 255)
        {
            throw new System.InvalidOperationException(StringTable.GetString(-301301298));
        }
        byte[] bytes = System.Text.Encoding.ASCII.GetBytes(text);
        writer.WriteByte((byte)bytes.Length);
        writer.WriteBytes(bytes, 0, bytes.Length);
    }
}
