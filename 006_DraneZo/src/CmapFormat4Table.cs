/*
 * Reads, holds, looks up and writes a TrueType-style format 4 character-to-glyph subtable as
 * parallel arrays indexed by segment. ReadTable fills the arrays from big-endian words, and
 * LoadFromSortedList instead builds them from a sorted code-to-glyph list, with one single-code
 * segment per entry. Lookups go through MeasureChar, which either adds the segment's delta to the
 * code or reads glyphIds through the segment's range offset. BuildSymbolMap walks every code of
 * every segment, and OnSegmentEnd writes the arrays back in the order ReadTable reads them.
 */
using System;
using System.Collections.Generic;

internal sealed class CmapFormat4Table : CharEncoder
{
    /// <summary>
    /// Number of segments; endCodes, startCodes, idDeltas and idRangeOffsets each have this many
    /// entries, and the same index names the same segment in all four.
    /// </summary>
    private int segmentCount;
    private int[] endCodes;
    private int[] startCodes;
    private int[] idDeltas;
    private int[] glyphIds;
    private int[] idRangeOffsets;
    private int language;
    /// <summary>
    /// Binary-search header words; ReadTable and OnSegmentEnd pass them through unchanged, and only
    /// LoadFromSortedList recomputes them.
    /// </summary>
    internal int SearchRange;
    internal int EntrySelector;
    internal int RangeShift;
    /// <summary>
    /// Keyed by character code; OnSizeChanged keeps the first glyph seen for each code.
    /// </summary>
    private SortedList<ushort, ushort> pendingMappings = new SortedList<ushort, ushort>();
    /// <summary>
    /// Uses platform 3 and encoding 1.
    /// </summary>
    public CmapFormat4Table(SerializerBase serializer) : base(3, 1, serializer)
    {
    }
    public CmapFormat4Table(ushort platformId, ushort encodingId, SerializerBase serializer) : base(platformId, encodingId, serializer)
    {
    }
    public int GetSegmentCount()
    {
        return this.segmentCount;
    }
    public int[] GetEndCodes()
    {
        return this.endCodes;
    }
    public int[] GetStartCodes()
    {
        return this.startCodes;
    }
    [SkipPort(true)]
    internal override void ReadTable(ReaderAdapter reader)
    {
        int endIndex;
        int startIndex;
        int deltaIndex;
        int offsetIndex;
        // Reading starts at the length word; in the layout OnSegmentEnd writes, the format word
        // comes just before it.
        ushort length = reader.ReadBigEndianUInt16();
        language = reader.ReadBigEndianUInt16();
        // The stored word is twice the segment count.
        segmentCount = (ushort)(reader.ReadBigEndianUInt16() / 2);
        SearchRange = reader.ReadBigEndianUInt16();
        EntrySelector = reader.ReadBigEndianUInt16();
        RangeShift = reader.ReadBigEndianUInt16();
        endCodes = new int[segmentCount];
        for (endIndex = 0; endIndex < endCodes.Length; endIndex++)
        {
            endCodes[endIndex] = reader.ReadBigEndianUInt16();
        }
        // Skips the reserved word between the end and start codes; OnSegmentEnd writes it back as
        // 0.
        reader.ReadBigEndianUInt16();
        startCodes = new int[segmentCount];
        idDeltas = new int[segmentCount];
        idRangeOffsets = new int[segmentCount];
        for (startIndex = 0; startIndex < startCodes.Length; startIndex++)
        {
            startCodes[startIndex] = reader.ReadBigEndianUInt16();
        }
        for (deltaIndex = 0; deltaIndex < idDeltas.Length; deltaIndex++)
        {
            idDeltas[deltaIndex] = reader.ReadBigEndianUInt16();
        }
        for (offsetIndex = 0; offsetIndex < idRangeOffsets.Length; offsetIndex++)
        {
            idRangeOffsets[offsetIndex] = reader.ReadBigEndianUInt16();
        }
        // The fixed part is 16 bytes (seven header words plus the reserved word) and the four
        // segment arrays take 8 bytes per segment, so the rest holds glyph ids: length 64 with 5
        // segments leaves (64 - 56) / 2 = 4. Math.Max keeps a short length from giving a negative
        // size.
        int glyphIdCount = Math.Max(0, (length - (8 * segmentCount + 16)) / 2);
        glyphIds = new int[glyphIdCount];
        for (int glyphIndex = 0; glyphIndex < glyphIdCount; glyphIndex++)
        {
            glyphIds[glyphIndex] = reader.ReadBigEndianUInt16();
        }
        base.ReadTable(reader);
    }
    internal override void OnSizeChanged(ushort code, ushort glyph)
    {
        // A duplicate code is ignored, so the first glyph stays.
        if (!this.pendingMappings.ContainsKey(code))
        {
            this.pendingMappings.Add(code, glyph);
        }
    }
    internal override SymbolMap BuildSymbolMap(PackedTable table)
    {
        SymbolMap map = new SymbolMap(((LookupSet)(object)this.GetTarget()).HasVerticalSubtables());
        for (int segment = 0; segment < segmentCount; segment++)
        {
            // The loop variable is an int, so an end code of 65535 still lets the loop finish.
            for (int code = startCodes[segment]; code <= endCodes[segment]; code++)
            {
                int glyph;
                // Code 65535 is always given glyph 0.
                if (code < 65535)
                {
                    glyph = MeasureChar(code, segment);
                }
                else
                {
                    glyph = 0;
                }
                WordPair entry = table.GetEntry(glyph);
                CodeRange range = new CodeRange((char)code, glyph, entry.Index, entry.Value);
                map.AddEntry(range);
                // The range that starts at code 0 also becomes the map's fallback.
                if (range.GetStart() == 0)
                {
                    map.SetFallback(range);
                }
            }
        }
        return map;
    }
    internal override void OnSegmentEnd(BinaryPacker writer)
    {
        writer.WriteInt16(4);
        // Inverse of the size ReadTable derives: 5 segments and 4 glyph ids give 16 + 40 + 8 = 64.
        int length = 16 + GetSegmentCount() * 8 + glyphIds.Length * 2;
        writer.WriteInt16(length);
        writer.WriteInt16(language);
        writer.WriteInt16(GetSegmentCount() * 2);
        writer.WriteInt16(SearchRange);
        writer.WriteInt16(EntrySelector);
        writer.WriteInt16(RangeShift);
        WriteArray(endCodes, writer);
        writer.WriteInt16(0);
        WriteArray(startCodes, writer);
        WriteArray(idDeltas, writer);
        WriteArray(idRangeOffsets, writer);
        WriteArray(glyphIds, writer);
    }
    private static void WriteArray(int[] values, BinaryPacker writer)
    {
        foreach (int value in values)
        {
            writer.WriteInt16(value);
        }
    }
    /// <summary>
    /// Scans segments in order for the first end code at or above the code; if that segment starts
    /// above the code, the code lies in a gap and 0 is returned. A range-offset index outside
    /// glyphIds moves the scan on to the next segment instead of returning.
    /// </summary>
    public override int MeasureChar(char code)
    {
        for (int segment = 0; segment < segmentCount; segment++)
        {
            if (code <= endCodes[segment])
            {
                if (startCodes[segment] > code)
                {
                    break;
                }
                if (idRangeOffsets[segment] > 0)
                {
                    // The range offset counts bytes from the segment's own slot in idRangeOffsets,
                    // so halving it and stepping back over the remaining segmentCount - segment
                    // slots lands in glyphIds: 4 segments, segment 1, offset 8 and code = start +
                    // 2 give 4 + 2 - 3 = 3.
                    int glyphIndex = idRangeOffsets[segment] / 2 + (code - startCodes[segment]) - (segmentCount - segment);
                    if (glyphIndex >= 0 && glyphIndex < glyphIds.Length)
                    {
                        // A stored 0 stays 0; other glyphs get the delta added modulo 65536, so a
                        // read delta of 65535 acts as -1.
                        return glyphIds[glyphIndex] == 0 ? 0 : (glyphIds[glyphIndex] + idDeltas[segment]) % 65536;
                    }
                }
                else
                {
                    // Example: delta 65533 and code 65 give (65533 + 65) % 65536 = 62.
                    return (idDeltas[segment] + code) % 65536;
                }
            }
            continue;
        }
        return 0;
    }
    /// <summary>
    /// Same arithmetic for a segment already known, as BuildSymbolMap uses it; the addition binds
    /// before the mask, so the sum is cut to 16 bits and the result stays within 0 to 65535.
    /// </summary>
    private int MeasureChar(int code, int segment)
    {
        if (idRangeOffsets[segment] > 0)
        {
            int glyphIndex = idRangeOffsets[segment] / 2 + (code - startCodes[segment]) - (segmentCount - segment);
            if (glyphIndex < 0 || glyphIndex >= glyphIds.Length)
            {
                return 0;
            }
            return glyphIds[glyphIndex] == 0 ? 0 : glyphIds[glyphIndex] + idDeltas[segment] & 65535;
        }
        return idDeltas[segment] + code & 65535;
    }
    /// <summary>
    /// Needs at least one entry, since the last key is read first, and that last entry must map
    /// 65535 to glyph 0 or an exception is thrown.
    /// </summary>
    internal void LoadFromSortedList(System.Collections.Generic.SortedList<int, int> mappings)
    {
        int last = mappings.Count - 1;
        if (mappings.Keys[last] != 65535)
        {
            throw new System.InvalidOperationException(StringDecoder2.DecodeString(1580362263));
        }
        if (mappings.Values[last] != 0)
        {
            throw new System.InvalidOperationException(StringDecoder2.DecodeString(1580362472));
        }
        segmentCount = (ushort)mappings.Count;
        // SearchRange is twice the largest power of two not above the count: 5 segments give
        // floor(log2 5) = 2, so 2 << 2 = 8, EntrySelector log2(4) = 2 and RangeShift 10 - 8 = 2.
        SearchRange = 2 << (int)System.Math.Floor(System.Math.Log(segmentCount) / System.Math.Log(2));
        EntrySelector = (int)(System.Math.Log(SearchRange / 2d) / System.Math.Log(2));
        RangeShift = 2 * segmentCount - SearchRange;
        endCodes = new int[segmentCount];
        startCodes = new int[segmentCount];
        idDeltas = new int[segmentCount];
        idRangeOffsets = new int[segmentCount];
        // No glyph array is needed: every segment covers one code and keeps a range offset of 0,
        // so lookups use the delta alone.
        glyphIds = new int[0];
        for (int index = 0; index < mappings.Count; index++)
        {
            int code = mappings.Keys[index];
            int glyph = mappings.Values[index];
            endCodes[index] = code;
            startCodes[index] = code;
            // The delta makes code + delta equal the glyph: code 65 with glyph 3 stores -62.
            idDeltas[index] = glyph - code;
        }
    }
}
