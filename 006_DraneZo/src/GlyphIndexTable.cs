/*
 * Reads and writes a character-to-glyph mapping in the OpenType cmap format 4 layout: a 14-byte
 * header, end codes, a pad word, start codes, signed deltas, range offsets and the glyph id array.
 * GlyphIndexTable reads fields in place from the big-endian buffer gamf, finds each parallel array
 * from the segment count, and maps a code by a segment search followed by a delta or range-offset
 * lookup. SegmentTable loads the same layout into editable lists on first access and writes them
 * back, patching the length last.
 */
using System;
using System.Collections.Generic;

internal sealed partial class GlyphIndexTable : RangeSequence
{
    private int segmentCount;

    private int indexArrayOffset;

    protected GlyphIndexTable(BigEndianTable a, ProtocolVersion b) : base(a, 4, b)
    {
        // The field at byte 6 holds twice the segment count. Every array offset below is derived
        // from this value, so it must be set before IndexArrayStart runs.
        segmentCount = gamf.ReadUInt16(6) / 2;
        indexArrayOffset = IndexArrayStart(segmentCount);
    }

    public override int GetOffsetAt(int unicode)
    {
        // Passes the start code array base, the end code base 14, their 2-byte strides and the
        // segment count. A result of -1 becomes akts with no further reads.
        int i = gamf.BinarySearchUInt16(OffsetArrayStart(segmentCount), 2, 14, 2, segmentCount, unicode);
        if (i == -1)
        {
            return RecordTable7.akts;
        }

        // Despite its name, lastIndex holds the segment's start code.
        int lastIndex = this.ReadOffset(i);
        return ResolveOffset(i, lastIndex, unicode);
    }

    public int ResolveOffset(int index, int lastIndex, int unicode)
    {
        if (unicode < lastIndex)
        {
            return RecordTable7.akts;
        }

        int glphFormat = this.GetDataOffset(index);
        // With a zero range offset the glyph is the code plus the signed delta, modulo 65536: code
        // 0x41 with delta -29 gives 0x24.
        if (glphFormat == 0)
        {
            return (unicode + this.GetValueBits(index)) % 0x10000;
        }

        // A non-zero range offset is relative to its own slot in the range offset array, so the
        // glyph id is read at slot address + offset + 2 * (code - start); a non-zero id is then
        // shifted by the segment delta, wrapped to 16 bits.
        int glyph = gamf.ReadUInt16(glphFormat + GetRecordOffset(index) + 2 * (unicode - lastIndex));
        // A zero id stays zero instead of taking the delta. Example: offset 8 in the slot at byte
        // 100, start 0x30 and code 0x32 read the id at 100 + 8 + 4 = 112.
        return glyph == 0 ? 0 : (glyph + this.GetValueBits(index)) & 0xFFFF;
    }

    public int GetEntryCount()
    {
        return segmentCount;
    }

    public int ReadOffset(int i)
    {
        CheckIndex(i);
        return ReadOffset(gamf, segmentCount, i);
    }

    private static int ReadTableLength(BigEndianTable f)
    {
        return f.ReadUInt16(2);
    }

    private static int ReadSegmentCount(BigEndianTable f)
    {
        return f.ReadUInt16(6) / 2;
    }

    private static int ReadOffset(BigEndianTable a, int b, int c)
    {
        return a.ReadUInt16(OffsetArrayStart(b) + c * 2);
    }

    private static int OffsetArrayStart(int a)
    {
        // Start codes follow the header, the n end codes and the pad word: 14 + 2n + 2 = 16 + 2n.
        return 16 + a * 2;
    }

    private static int ReadLength(BigEndianTable a, int b, int c)
    {
        return a.ReadUInt16(14 + c * 2);
    }

    private static int ReadValueBits(BigEndianTable a, int b, int c)
    {
        return a.ReadInt16(ValueBitsArrayStart(b) + c * 2);
    }

    private static int ValueBitsArrayStart(int a)
    {
        // Deltas start at 16 + 4n, range offsets at 16 + 6n and glyph ids at 16 + 8n; with 3
        // segments these are 28, 34 and 40.
        return 14 + 2 * a * 2 + 2;
    }

    private static int ReadDataOffset(BigEndianTable a, int b, int c)
    {
        return a.ReadUInt16(DataOffsetArrayStart(b) + c * 2);
    }

    private static int DataOffsetArrayStart(int a)
    {
        return 14 + (2 * a + 1) * 2 + 2 * a;
    }

    private static int IndexArrayStart(int a)
    {
        return 14 + (3 * a + 1) * 2 + 2 * a;
    }

    public int GetLength(int glyphIndex)
    {
        CheckIndex(glyphIndex);
        return ReadLength(gamf, segmentCount, glyphIndex);
    }

    private void CheckIndex(int a)
    {
        // Any segment index outside 0 to segmentCount - 1 throws before a read is made.
        if (a < 0 || a >= this.segmentCount)
        {
            throw new InvalidOperationException();
        }
    }

    public int GetValueBits(int glyphIndex)
    {
        CheckIndex(glyphIndex);
        return ReadValueBits(gamf, segmentCount, glyphIndex);
    }

    public int GetDataOffset(int glyphIndex)
    {
        CheckIndex(glyphIndex);
        // Reads the range offset stored in the segment's slot. GetRecordOffset gives that slot's
        // byte address, and ResolveOffset adds the address to the offset.
        return gamf.ReadUInt16(GetRecordOffset(glyphIndex));
    }

    public int GetRecordOffset(int glyphIndex)
    {
        CheckIndex(glyphIndex);
        return DataOffsetArrayStart(segmentCount) + glyphIndex * 2;
    }

    private int ReadIndexEntry(int a)
    {
        return gamf.ReadUInt16(indexArrayOffset + a * 2);
    }

    public override int GetCount()
    {
        return gamf.ReadUInt16(4);
    }

    public override ICursor<int> CreateEnumerator()
    {
        return new ValueEnumerator(this);
    }

    /// <summary>
    /// Represents format 4 value mapping table.
    /// </summary>
    internal sealed partial class SegmentTable : RangeSequence.ProviderFactoryBase
    {
        /// <summary>
        /// Both lists stay null until first read or set. Load fills both, so reading either one
        /// loads the other.
        /// </summary>
        private List<SegmentEntry> segments;

        private List<int> offsets;

        private void Load(BigEndianTable a)
        {
            segments = new List<SegmentEntry>();
            offsets = new List<int>();
            // The lists are created before this check, so a null or empty buffer leaves two empty
            // lists, not null.
            if (a == null || a.Remaining() == 0)
            {
                return;
            }

            int count = ReadSegmentCount(a);
            // Each entry gets start code, end code, delta and range offset as its first to fourth
            // fields.
            for (int i = 0; i < count; i++)
            {
                SegmentEntry seg = new SegmentEntry();
                seg.SetFirst(ReadOffset(a, count, i));
                seg.SetSecond(ReadLength(a, count, i));
                seg.SetThird(ReadValueBits(a, count, i));
                seg.SetFourth(ReadDataOffset(a, count, i));
                segments.Add(seg);
            }
            // Glyph ids run from the array start to the declared length in 2-byte steps. Length 40
            // with 2 segments starts at 32 and reads ids at 32, 34, 36 and 38.
            for (int off = ReadTableLength(a) - IndexArrayStart(count), i = 0; i < off; i += 2)
            {
                offsets.Add(a.ReadUInt16(i + IndexArrayStart(count)));
            }
        }

        /// <summary>
        /// Gets the collection of <see cref="SegmentEntry"/> objects which represent the format 4 
        /// mapping table.
        /// </summary>
        public List<SegmentEntry> GetSegments()
        {
            if (segments == null)
            {
                // Loads from gamt() on first access, then calls gana() as the setters do.
                Load(gamt());
                gana();
            }

            return segments;
        }

        public void SetSegments(List<SegmentEntry> value)
        {
            // Keeps deep copies, so later edits to the caller's entries do not reach this table. A
            // null list throws at CloneList.
            segments = SegmentEntry.CloneList(value);
            gana();
        }

        /// <summary>
        /// Gets the raw index list.
        /// </summary>
        public List<int> GetOffsets()
        {
            if (offsets == null)
            {
                Load(gamt());
                gana();
            }

            return offsets;
        }

        public void SetOffsets(List<int> value)
        {
            offsets = new List<int>(value);
            gana();
        }

        protected override CachedValue __n658b16fafea0e8158428062b(BigEndianTable a)
        {
            return new GlyphIndexTable(a, GetTargetObject());
        }

        protected override void ResetData()
        {
            // The next GetSegments or GetOffsets call reloads both lists from gamt().
            segments = null;
            offsets = null;
            gana(false);
        }

        internal override int __n8602d2fec02ebbf5eedf9a4c()
        {
            if (!gamx())
            {
                return base.__n8602d2fec02ebbf5eedf9a4c();
            }

            // Header and pad take 16 bytes, each segment 8 for its four fields and each glyph id
            // 2: 3 segments and 5 ids give 16 + 24 + 10 = 50.
            int size = 16;
            size += 8 * segments.Count + 2 * offsets.Count;
            return size;
        }

        internal override bool HasSegments()
        {
            if (!gamx())
            {
                return base.HasSegments();
            }

            if (segments != null)
            {
                return true;
            }

            return false;
        }

        internal override int Write(ByteStreamWriter2 os)
        {
            if (!gamx())
            {
                return base.Write(os);
            }

            int written = 0;
            // Format 4 goes at byte 0. The length at byte 2 is skipped here and patched once the
            // total is known.
            written += os.WriteUInt16BigEndian(written, 4);
            written += 2;
            written += os.WriteUInt16BigEndian(written, GetPadding());
            int seg = segments.Count;
            written += os.WriteUInt16BigEndian(written, seg * 2);
            int seg2 = hxg.cotb(segments.Count);
            // Because + binds tighter than <<, searchRange is 1 << (seg2 + 1): seg2 = 2 gives 8,
            // and 5 segments then give rangeShift 10 - 8 = 2.
            int srange = 1 << seg2 + 1;
            written += os.WriteUInt16BigEndian(written, srange);
            int selector = seg2;
            written += os.WriteUInt16BigEndian(written, selector);
            int ranges = 2 * seg - srange;
            written += os.WriteUInt16BigEndian(written, ranges);

            for (int i = 0; i < seg; i++)
            {
                written += os.WriteUInt16BigEndian(written, segments[i].GetSecond());
            }

            written += 2;
            for (int i = 0; i < seg; i++)
            {
                written += os.WriteUInt16BigEndian(written, segments[i].GetFirst());
            }

            for (int i = 0; i < seg; i++)
            {
                written += os.WriteUInt16(written, segments[i].GetThird());
            }

            for (int i = 0; i < seg; i++)
            {
                written += os.WriteUInt16BigEndian(written, segments[i].GetFourth());
            }

            for (int i = 0; i < offsets.Count; i++)
            {
                written += os.WriteUInt16BigEndian(written, offsets[i]);
            }

            // Patches the total into byte 2. The result of this write is not added, since those
            // two bytes were counted when they were skipped.
            os.WriteUInt16BigEndian(2, written);
            return written;
        }

        /// <summary>
        /// Represents one segment in char-To-glyph-index mapping table.
        /// </summary>
        internal sealed partial class SegmentEntry
        {
            /// <summary>
            /// Load fills these as start code, end code, delta and range offset.
            /// </summary>
            private int first;
            private int second;
            private int third;
            private int fourth;

            public SegmentEntry(int a, int b, int c, int d)
            {
                first = a;
                second = b;
                third = c;
                fourth = d;
            }

            /// <summary>
            /// Creates deep copies of segments.
            /// </summary>
            public static List<SegmentEntry> CloneList(List<SegmentEntry> list)
            {
                List<SegmentEntry> newList = new List<SegmentEntry>(list.Count);
                foreach (var seg in list)
                {
                    newList.Add(new SegmentEntry(seg));
                }

                return newList;
            }

            public int GetFirst()
            {
                return first;
            }

            public void SetFirst(int value)
            {
                first = value;
            }

            public int GetSecond()
            {
                return second;
            }

            public void SetSecond(int value)
            {
                second = value;
            }

            public int GetThird()
            {
                return third;
            }

            public void SetThird(int value)
            {
                third = value;
            }

            public int GetFourth()
            {
                return fourth;
            }

            public void SetFourth(int value)
            {
                fourth = value;
            }

            public string Describe()
            {
                return string.Format(@"({0} {1} {2} {3})", first, second, third, fourth);
            }
        }
    }
    
    /// <summary>
    /// Enumerates the code points covered by the segments of the table.
    /// </summary>
    internal sealed class ValueEnumerator : ICursor<int>
    {
        private int segmentIndex;

        /// <summary>
        /// A value of -1 marks a segment not yet entered.
        /// </summary>
        private int segmentStart;

        private int segmentEnd;

        private int current;

        /// <summary>
        /// Set when MoveNext has produced current and GetCurrent has not yet taken it.
        /// </summary>
        private bool hasPending;

        private GlyphIndexTable table;

        /// <summary>
        /// Creates an enumerator for the given <see cref="GlyphIndexTable"/> table.
        /// </summary>
        public ValueEnumerator(GlyphIndexTable a)
        {
            segmentIndex = 0;
            segmentStart = -1;
            table = a;
        }

        public bool MoveNext()
        {
            // Repeated MoveNext calls without GetCurrent do not advance, so no code is skipped.
            if (hasPending)
            {
                return true;
            }

            while (segmentIndex < table.segmentCount)
            {
                // scan segments
                if (segmentStart < 0)
                {
                    // Entering a segment yields its start code before any comparison with the end.
                    // A segment whose end lies below its start therefore still yields one code.
                    segmentStart = table.ReadOffset(segmentIndex);
                    segmentEnd = table.GetLength(segmentIndex);
                    current = segmentStart;
                    hasPending = true;
                    return true;
                }
                else if (current < segmentEnd)
                {
                    // move current to next, and check again
                    current++;
                    hasPending = true;
                    return true;
                }
                else
                {
                    // End codes are inclusive: segments 0x20 to 0x22 and 0xFFFF to 0xFFFF yield
                    // 0x20, 0x21, 0x22 and 0xFFFF.
                    segmentIndex++;
                    segmentStart = -1;
                }
            }

            return false;
        }

        public int GetCurrent()
        {
            // With nothing pending it pulls the next code itself, so GetCurrent alone can drive
            // the walk. Past the last segment it throws.
            if (!hasPending && !MoveNext())
            {
                throw new InvalidOperationException(@"No more code points");
            }

            hasPending = false; // mark as read
            return current;
        }

        public void Reset()
        {
            throw new NotSupportedException(@"Reset is not supported");
        }
    }
}
