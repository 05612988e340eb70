/*
 * Holds a TrueType 'cmap' format 4 subtable as parallel segment arrays (endCodes, startCodes,
 * idDeltas, idRangeOffsets) plus a glyph id array. ReadTable fills these from a stream,
 * InitializeRanges builds them from a sorted code-to-glyph map, and ProcessGlyph writes them back
 * in the same field order. GetAdvance maps a character code to a glyph id through the segments,
 * and CreateRegistry uses it for every code of every segment.
 */
using System;
using System.Collections.Generic;

internal sealed class RangeTable2 : CharacterCodeEntry
{
    private int rangeCount;
    private int[] endCodes;
    private int[] startCodes;
    private int[] idDeltas;
    private int[] glyphIds;
    private int[] idRangeOffsets;
    private int language;
    internal int searchRange;
    internal int entrySelector;
    internal int rangeShift;
    private readonly SortedList<ushort, ushort> ranges = new SortedList<ushort, ushort>();
    public RangeTable2(RecordWriter2 writer) : base(3, 1, writer, 4) {}
    public RangeTable2(ushort platformId, ushort encodingId, RecordWriter2 writer) : base(platformId, encodingId, writer, 4) {}

    internal int GetRangeCount()
    {
        RangeTable2 table = this;
        return table.rangeCount;
    }

    internal int[] GetEndCodes()
    {
        RangeTable2 table = this;
        return table.endCodes;
    }

    internal int[] GetStartCodes()
    {
        RangeTable2 table = this;
        return table.startCodes;
    }

    /// <summary>
    /// Reads the fields in format 4 order, starting at the length field. segCountX2 is halved into
    /// the segment count, and the reserved word after endCodes is skipped. What the length leaves
    /// after the 16-byte header and the four 2-byte arrays is the glyph id array: a length of 56
    /// with 4 segments gives (56 - 48)/2 = 4 glyph ids.
    /// </summary>
    internal override void ReadTable(BinaryStreamReader reader)
    {
        int i, glyphCount;
        ushort length;

        length = reader.ReadUInt16();
        language = reader.ReadUInt16();
        rangeCount = (ushort) (reader.ReadUInt16()/2);
        searchRange = reader.ReadUInt16();
        entrySelector = reader.ReadUInt16();
        rangeShift = reader.ReadUInt16();

        endCodes = new int[rangeCount];
        for (i = 0; i < endCodes.Length; i++)
        {
            endCodes[i] = reader.ReadUInt16();
        }
        reader.ReadUInt16();

        startCodes = new int[rangeCount];
        idDeltas = new int[rangeCount];
        idRangeOffsets = new int[rangeCount];

        for (i = 0; i < startCodes.Length; i++)
        {
            startCodes[i] = reader.ReadUInt16();
        }
        for (i = 0; i < idDeltas.Length; i++)
        {
            idDeltas[i] = reader.ReadUInt16();
        }
        for (i = 0; i < idRangeOffsets.Length; i++)
        {
            idRangeOffsets[i] = reader.ReadUInt16();
        }

        glyphCount = (length - (8*rangeCount + 16))/2;

        glyphIds = new int[glyphCount];
        for (i = 0; i < glyphCount; i++)
        {
            glyphIds[i] = reader.ReadUInt16();
        }

        base.ReadTable(reader);
    }

    /// <summary>
    /// Keeps the first glyph given for a code and ignores later duplicates.
    /// </summary>
    internal override void ProcessRange(ushort code, ushort glyph)
    {
        RangeTable2 table = this;
        if (!table.ranges.ContainsKey(code))
        {
            this.ranges.Add(code, glyph);
        }

    }

    /// <summary>
    /// Registers a Margins2 for each code of each segment, resolving its glyph through GetAdvance
    /// (code 65535 gets glyph 0) and its slot entry. Entries whose GetGlyphId is 0 also become the
    /// fallback, so the last such code in segment order wins.
    /// </summary>
    internal override KeyedRegistry CreateRegistry(SlotTable3 slots)
    {
        KeyedRegistry registry = new KeyedRegistry(((EntryTable7) (object) GetOwner()).HasEntries());
        for (int i = 0; i < rangeCount; i++)
        {
            for (int code = startCodes[i]; code <= endCodes[i]; code++)
            {
                int glyph;

                if (code < 65535)
                {
                    glyph = GetAdvance((char) code);
                }
                else
                {
                    glyph = 0;
                }

                CoordinatePair4 entry = slots.GetEntry(glyph);
                Margins2 margins = new Margins2((ushort) code, glyph, entry.Index, entry.Width);
                registry.Register(margins);
                if (margins.GetGlyphId() == 0)
                {
                    registry.SetFallback(margins);
                }
            }
        }
        return registry;
    }

    /// <summary>
    /// The length is recomputed from the current arrays, so it matches after InitializeRanges. A
    /// zero reserved word sits between endCodes and startCodes.
    /// </summary>
    internal override void ProcessGlyph(BinaryPrimitiveWriter writer)
    {
        writer.WriteInt16(4);
        int length = 16 + GetRangeCount()*8 + glyphIds.Length*2;
        writer.WriteInt16(length);
        writer.WriteInt16(language);
        writer.WriteInt16(GetRangeCount()*2);
        writer.WriteInt16(searchRange);
        writer.WriteInt16(entrySelector);
        writer.WriteInt16(rangeShift);
        WriteArray(endCodes, writer);
        writer.WriteInt16(0);
        WriteArray(startCodes, writer);
        WriteArray(idDeltas, writer);
        WriteArray(idRangeOffsets, writer);
        WriteArray(glyphIds, writer);
    }

    private static void WriteArray(int[] values, BinaryPrimitiveWriter writer)
    {
        foreach (int i in values)
        {
            writer.WriteInt16(i);
        }
    }

    /// <summary>
    /// Returns a glyph id. Segments are scanned in order of ascending end code, and the scan stops
    /// at the first segment ending at or above code; it returns 0 if code lies before that
    /// segment's start. A nonzero idRangeOffset is a byte offset from the segment's own
    /// idRangeOffsets entry. Halving it and subtracting the entries that remain (rangeCount - i)
    /// turns it into a glyphIds index. Otherwise the glyph is code plus idDelta modulo 65536, so a
    /// delta of 65533 maps 65 to 62.
    /// </summary>
    public override int GetAdvance(char code)
    {
        for (int i = 0; i < rangeCount; i++)
        {
            if (code <= endCodes[i] && startCodes[i] <= code)
            {
                if (idRangeOffsets[i] > 0)
                {
                    int j = idRangeOffsets[i]/2 + (code - startCodes[i]) - (rangeCount - i);
                    if (j < glyphIds.Length)
                    {
                        // A glyph id of 0 stays 0 instead of receiving the delta.
                        return glyphIds[j] == 0 ? 0 : (glyphIds[j] + idDeltas[i])%65536;
                    }
                }
                else
                {
                    return (idDeltas[i] + code)%65536;
                }
            }
            else if (code <= endCodes[i])
            {
                break;
            }
        }
        return 0;
    }

    /// <summary>
    /// Builds one segment per map entry, with start and end equal to the key and idDelta equal to
    /// glyph minus code, so GetAdvance returns the mapped glyph. idRangeOffsets stay 0 and glyphIds
    /// is empty. The map must end with code 65535 mapped to glyph 0, or InvalidOperationException
    /// is thrown.
    /// </summary>
    internal void InitializeRanges(SortedIntMap map)
    {
        if (map.GetKeyAt(map.GetCount() - 1) != 65535)
        {
            throw new InvalidOperationException(StringDecoder2.GetString(1580362263));
        }
        if ((int) map.GetValueAt(map.GetCount() - 1) != 0)
        {
            throw new InvalidOperationException(StringDecoder2.GetString(1580362472));
        }
        rangeCount = (ushort) map.GetCount();
        // searchRange is twice the largest power of two not above rangeCount. For 5 segments it is
        // 2 << 2 = 8, entrySelector is log2(8/2) = 2, and rangeShift is 2*5 - 8 = 2.
        searchRange = 2 << (int) Math.Floor(Math.Log(rangeCount)/Math.Log(2));

        entrySelector = (int) (Math.Log(searchRange/2)/Math.Log(2));
        rangeShift = 2*rangeCount - searchRange;

        endCodes = new int[rangeCount];
        startCodes = new int[rangeCount];
        idDeltas = new int[rangeCount];
        idRangeOffsets = new int[rangeCount];
        glyphIds = new int[0];
        for (int i = 0; i < map.GetCount(); i++)
        {
            int key = map.GetKeyAt(i);
            int value = (int) map.GetValueAt(i);
            endCodes[i] = key;
            startCodes[i] = key;
            idDeltas[i] = value - key;
        }
    }
}
