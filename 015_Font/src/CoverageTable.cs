/*
 * Holds a glyph count, a list of UInt16 index values and a list of GlyphPair ranges, all read by
 * ReadFrom from a BinaryFontReader. Getters expose these values by position.
 */
using System;
using System.Collections.Generic;

internal sealed class CoverageTable : SubtableBase
{
    private int glyphCount = 0;
    private List<GlyphPair> ranges = new List<GlyphPair>();
    private List<UInt16> indices = new List<UInt16>();

    public CoverageTable()
    {
    }

    public int GetGlyphCount()
    {
        return glyphCount;
    }

    public int GetRangeCount()
    {
        return ranges.Count;
    }

    public GlyphPair GetRange(int index)
    {
        return ranges[index];
    }

    public int GetIndexCount()
    {
        return indices.Count;
    }

    public UInt16 GetIndex(int index)
    {
        return indices[index];
    }

    public UInt16[] ToIndexArray()
    {
        return indices.ToArray();
    }

    /// <summary>
    /// Reads the glyph count and the range count first, then the index values, then each range as
    /// two UInt16 values. Finally it passes the ranges and the glyph count to
    /// SubtableBase.ValidateRanges.
    /// </summary>
    internal override void ReadFrom(BinaryFontReader reader)
    {
        reader.SeekTo(version);

        glyphCount = reader.ReadUInt16();

        int rangesCount = reader.ReadUInt16();
        for (int i = 0; i < glyphCount - 1; i++)
        {
            this.indices.Add(reader.ReadUInt16()); //uint16
        }

        for (int i = 0; i < rangesCount; i++)
        {
            UInt16 first = reader.ReadUInt16();
            UInt16 fd = reader.ReadUInt16();
            this.ranges.Add(new GlyphPair(first, fd));
        }

        SubtableBase.ValidateRanges(this.ranges, this.glyphCount);
    }
}
