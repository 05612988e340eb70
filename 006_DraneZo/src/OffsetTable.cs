internal sealed partial class OffsetTable : TypedElement
{
    internal sealed partial class OffsetTableEntry : LazyWtaBase
    {
        /// <summary>
        /// Creates an entry over the given key and writer.
        /// </summary>
        public static OffsetTableEntry Create7(SortableKey key, ByteStreamWriter2 writer)
        {
            return new OffsetTableEntry(key, writer);
        }

        /// <summary>
        /// Builds the OffsetTable from this entry's source and the given big-endian table.
        /// </summary>
        protected override CachedValue __n658b16fafea0e8158428062b(BigEndianTable table)
        {
            return new OffsetTable(GetSource(), table);
        }

        /// <summary>
        /// Bytes 0–3 hold a fixed 32-bit value; all later fields are 16 bits wide, starting at
        /// offset 4.
        /// </summary>
        public int ReadKind()
        {
            return gamt().ReadFixedInt32(0);
        }

        public void SetKind(int value)
        {
            // Each setter takes the writer from gamu() at call time, while getters read through
            // gamt().
            ByteStreamWriter2 writer = gamu();
            writer.WriteInt32(0, value);
        }

        public int ReadLength()
        {
            return gamt().ReadInt16(4);
        }

        public void SetLength(int value)
        {
            ByteStreamWriter2 writer = gamu();
            // Written unsigned but read back signed, so a round trip keeps only values that the
            // signed read can represent.
            writer.WriteUInt16(4, value);
        }

        public int ReadStart()
        {
            return gamt().ReadInt16(6);
        }

        public void SetStart(int value)
        {
            ByteStreamWriter2 writer = gamu();
            writer.WriteUInt16(6, value);
        }

        public int ReadWidth()
        {
            return gamt().ReadInt16(8);
        }

        public void SetWidth(int value)
        {
            ByteStreamWriter2 writer = gamu();
            writer.WriteUInt16(8, value);
        }

        /// <summary>
        /// Offsets 10 and 34 are read unsigned, and 18, 20, 22 and 32 signed as the view reads them.
        /// All six are written big-endian; the others are read signed and written with WriteUInt16.
        /// </summary>
        public int ReadAdvance()
        {
            return gamt().ReadUInt16(10);
        }

        public void SetAdvance(int value)
        {
            ByteStreamWriter2 writer = gamu();
            writer.WriteUInt16BigEndian(10, value);
        }

        public int ReadBias()
        {
            return gamt().ReadInt16(12);
        }

        public void SetBias(int value)
        {
            ByteStreamWriter2 writer = gamu();
            writer.WriteUInt16(12, value);
        }

        public int ReadLimit()
        {
            return gamt().ReadInt16(14);
        }

        public void SetLimit(int value)
        {
            ByteStreamWriter2 writer = gamu();
            writer.WriteUInt16(14, value);
        }

        public int ReadScale()
        {
            return gamt().ReadInt16(16);
        }

        public void SetScale(int value)
        {
            ByteStreamWriter2 writer = gamu();
            writer.WriteUInt16(16, value);
        }

        public int ReadExtent()
        {
            return gamt().ReadInt16(18);
        }

        public void SetExtent(int value)
        {
            ByteStreamWriter2 writer = gamu();
            writer.WriteUInt16BigEndian(18, value);
        }

        public int ReadSpan()
        {
            return gamt().ReadInt16(20);
        }

        public void SetSpan(int value)
        {
            ByteStreamWriter2 writer = gamu();
            writer.WriteUInt16BigEndian(20, value);
        }

        public int ReadStep()
        {
            return gamt().ReadInt16(22);
        }

        public void SetStep(int value)
        {
            ByteStreamWriter2 writer = gamu();
            writer.WriteUInt16BigEndian(22, value);
        }

        /// <summary>
        /// The layout jumps from offset 22 to 32, so bytes 24–31 have no accessor.
        /// </summary>
        public int ReadRange()
        {
            return gamt().ReadInt16(32);
        }

        public void SetRange(int value)
        {
            ByteStreamWriter2 writer = gamu();
            writer.WriteUInt16BigEndian(32, value);
        }

        public int ReadGap()
        {
            return gamt().ReadUInt16(34);
        }

        public void SetGap(int value)
        {
            ByteStreamWriter2 writer = gamu();
            writer.WriteUInt16BigEndian(34, value);
        }
    }

    /// <summary>
    /// The outer table reads the same offsets as its entries, but from gamf, and has no setters.
    /// </summary>
    public int ReadFormatVersion()
    {
        return gamf.ReadFixedInt32(0);
    }

    public int ReadTableCount()
    {
        return gamf.ReadInt16(4);
    }

    public int ReadFlags()
    {
        return gamf.ReadInt16(6);
    }

    public int ReadChecksum()
    {
        return gamf.ReadInt16(8);
    }

    public int ReadHeaderSize()
    {
        // Read unsigned, as the entry's field at the same offset is.
        return gamf.ReadUInt16(10);
    }

    public int ReadGlyphCount()
    {
        return gamf.ReadInt16(12);
    }

    public int ReadIndexOffset()
    {
        return gamf.ReadInt16(14);
    }

    public int ReadNameOffset()
    {
        return gamf.ReadInt16(16);
    }

    public int ReadCmapOffset()
    {
        return gamf.ReadInt16(18);
    }

    public int ReadHeadOffset()
    {
        return gamf.ReadInt16(20);
    }

    public int ReadHheaOffset()
    {
        return gamf.ReadInt16(22);
    }

    public int ReadHmtxOffset()
    {
        // Like the entry's Range field, this skips bytes 24–31.
        return gamf.ReadInt16(32);
    }

    public int ReadLocaOffset()
    {
        return gamf.ReadUInt16(34);
    }
}
