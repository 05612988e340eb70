/*
 * Reads and queries a character-to-glyph subtable in the high-byte layout (format 2, passed to the
 * base constructor): 256 sub-header keys, a run of sub-headers, and a shared glyph array. Load
 * reads the keys and one sub-header per distinct key, then reads the whole glyph span the
 * sub-headers' offsets cover. GetAdvance maps one character to a glyph number from that cached
 * data. CreateGlyphMap calls GetAdvance for every 16-bit code, so Load must run first.
 */
using System;
using System.Collections.Generic;
using System.IO;

internal sealed class GlyphIndexTable3 : CharacterCodeEntry
{
    private Segment[] segments;
    private ushort[] glyphIds;
    private long glyphArrayStart;
    private readonly int[] subHeaderKeys = new int[256];

    public GlyphIndexTable3(ushort platformId, ushort encodingId, RecordWriter2 writer)
        : base(platformId, encodingId, writer, (ushort)2)
    {
    }

    internal override void Load(BinaryStreamReader reader)
    {
        reader.ReadUInt16();
        reader.ReadUInt16();

        IDictionary<int, object> distinctKeys = new Dictionary<int, object>();
        for (int i = 0; i < 256; i++)
        {
            subHeaderKeys[i] = reader.ReadUInt16();
            if (!distinctKeys.ContainsKey(subHeaderKeys[i]))
            {
                distinctKeys.Add(subHeaderKeys[i], null);
            }
        }

        // The number of distinct keys sets the sub-header count. For example, keys that are all 0
        // except some 8s give two sub-headers.
        segments = new Segment[distinctKeys.Count];
        // Start begins at the last stream byte and end begins at 0, so the loop narrows them to
        // the lowest start and the highest end that any sub-header reaches.
        glyphArrayStart = reader.GetBaseStream().Length - 1L;
        long glyphArrayEnd = 0L;
        for (int i = 0; i < segments.Length; i++)
        {
            segments[i] = default(Segment);
            segments[i].StartCode = reader.ReadUInt16();
            segments[i].SegmentLength = reader.ReadUInt16();
            segments[i].IdDelta = reader.ReadInt16();
            segments[i].IdRangeOffset = reader.ReadUInt16();
            segments[i].IdRangeOffsetPosition = reader.GetBaseStream().Position;

            long start = reader.GetBaseStream().Position + segments[i].IdRangeOffset;
            // For example, position 530, offset 10 and length 4 give start 540 and end 548, which
            // is four 2-byte entries.
            long end = reader.GetBaseStream().Position + segments[i].IdRangeOffset + segments[i].SegmentLength * 2;
            if (start < glyphArrayStart)
            {
                glyphArrayStart = start;
            }
            if (end > glyphArrayEnd)
            {
                glyphArrayEnd = end;
            }
        }

        long streamLength = reader.GetBaseStream().Length;
        if (glyphArrayEnd > streamLength)
        {
            glyphArrayEnd = streamLength;
        }
        // Holds the count of 16-bit entries in the span, or 0 when the end is not past the start.
        glyphIds = new ushort[glyphArrayEnd > glyphArrayStart ? (glyphArrayEnd - glyphArrayStart) / 2L : 0L];
        reader.GetBaseStream().Seek(glyphArrayStart, SeekOrigin.Begin);
        for (long i = 0L; i < glyphIds.Length; i++)
        {
            glyphIds[i] = reader.ReadUInt16();
        }

        base.Load(reader);
    }

    public override int GetAdvance(char ch)
    {
        byte[] bytes = BitConverter.GetBytes((short)ch);
        if (!IsCompatibleEncoding())
        {
            bytes = EncodeChar(ch);
        }

        // BitConverter uses machine byte order, so on little-endian hosts bytes[0] is the
        // character's low byte.
        byte high = bytes[0];
        int subHeaderIndex;
        byte low;
        if (bytes.Length > 1)
        {
            // The key divided by 8 picks the sub-header, so key 16 gives index 2. Index 0 means
            // the first byte itself is looked up.
            subHeaderIndex = subHeaderKeys[high] / 8;
            low = subHeaderIndex == 0 ? high : bytes[1];
        }
        else
        {
            subHeaderIndex = 0;
            low = high;
        }

        if (subHeaderIndex < 0 || subHeaderIndex >= segments.Length)
        {
            return 0;
        }

        Segment segment = segments[subHeaderIndex];
        if (segment.StartCode <= low && low < segment.StartCode + segment.SegmentLength)
        {
            // For example, position 530, offset 10 and array start 520 give (540 − 520) / 2 = 10,
            // and a low byte three above StartCode gives index 13.
            long glyphIndex = (segment.IdRangeOffsetPosition + segment.IdRangeOffset - glyphArrayStart) / 2L + (low - segment.StartCode);
            if (glyphIndex < 0L || glyphIndex >= glyphIds.Length)
            {
                return 0;
            }
            int glyph = glyphIds[glyphIndex];
            // A stored value of 0 skips the delta.
            if (glyph != 0)
            {
                glyph += segment.IdDelta;
                // Keeps the sum in 16 bits, so 65530 + 10 becomes 4.
                glyph &= 65535;
            }
            return glyph;
        }

        return 0;
    }

    internal override KeyedRegistry CreateGlyphMap(SlotTable3 slots)
    {
        KeyedRegistry registry = new KeyedRegistry(((EntryTable7)GetOwner()).HasEntries());
        // Tries all 65536 codes and keeps only those whose glyph is non-zero.
        for (int code = 0; code <= char.MaxValue; code++)
        {
            char ch = (char)code;
            int glyph = GetAdvance(ch);
            if (glyph > 0)
            {
                CoordinatePair4 entry = slots.GetEntry(glyph);
                Margins2 mapping = new Margins2(ch, glyph, entry.Index, entry.Extent);
                registry.Register(mapping);
                if (mapping.GetValue() == 0)
                {
                    registry.SetFallback(mapping);
                }
            }
        }
        return registry;
    }

    private struct Segment
    {
        public ushort StartCode;
        public ushort SegmentLength;
        public short IdDelta;
        public ushort IdRangeOffset;
        public long IdRangeOffsetPosition;
    }
}
