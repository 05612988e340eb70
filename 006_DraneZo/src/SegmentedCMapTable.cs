/*
 * Loads a cmap subtable made of character ranges and maps characters to glyphs by offset within a
 * range. Read skips two 32-bit values, then reads a count and that many (first, last, start glyph)
 * triples before handing the reader to the base class. GetGlyphs walks every code in every range,
 * while GetGlyphIndex(char) returns the glyph of the first range containing the character.
 */
using System.Collections.Generic;

internal sealed class SegmentedCMapTable : OpenTypeTable
{
    private uint rangeCount;
    private CharRange[] ranges;

    internal override void Read(IDataReader2 reader)
    {
        reader.ReadUInt32();
        reader.ReadUInt32();
        uint declaredCount = reader.ReadUInt32();
        List<CharRange> readRanges = new List<CharRange>();
        for (uint i = 0; i < declaredCount; i++)
        {
            CharRange range = default(CharRange);
            range.First = reader.ReadUInt32();
            range.Last = reader.ReadUInt32();
            range.StartGlyph = reader.ReadUInt32();
            readRanges.Add(range);
        }
        ranges = readRanges.ToArray();
        rangeCount = (uint)ranges.Length;
        // The base class reads from where the range records end.
        base.Read(reader);
    }

    internal override GlyphList GetGlyphs(IGlyphSource source)
    {
        GlyphList glyphs = new GlyphList(((FontData)GetFont()).GetGlyphCount());
        for (int i = 0; i < rangeCount; i++)
        {
            for (uint code = ranges[i].First; code <= ranges[i].Last; code++)
            {
                int glyphIndex = GetGlyphIndex(code, ranges[i].First, ranges[i].StartGlyph);
                // Glyph 0 is skipped, and codes above U+FFFF are dropped because they cannot be
                // held in a char.
                if (glyphIndex != 0 && code <= char.MaxValue)
                {
                    GlyphMetrics metrics = source.GetMetrics(glyphIndex);
                    GlyphInfo glyph = new GlyphInfo((char)code, glyphIndex, metrics.Width, metrics.Height);
                    glyphs.Add(glyph);
                    if (glyph.GetWidth() == 0)
                    {
                        // A zero-width glyph is added to the list and also recorded separately.
                        glyphs.AddZeroWidth(glyph);
                    }
                }
            }
        }
        return glyphs;
    }

    public override int GetGlyphIndex(char c)
    {
        for (int i = 0; i < rangeCount; i++)
        {
            if (ranges[i].First <= c && c <= ranges[i].Last)
            {
                return GetGlyphIndex((uint)c, ranges[i].First, ranges[i].StartGlyph);
            }
        }
        // Returns 0 when no range covers the character, the same value GetGlyphs skips.
        return 0;
    }

    private int GetGlyphIndex(uint code, uint first, uint startGlyph)
    {
        // For range First 0x41 and StartGlyph 10, code 0x42 gives offset 1 and glyph 11.
        uint offset = code - first;
        return (int)(startGlyph + offset);
    }

    private struct CharRange
    {
        public uint First;
        public uint Last;
        public uint StartGlyph;
    }
}
