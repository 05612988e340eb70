internal sealed partial class CmapFormat4 : RangeSequence
{
    /// <summary>
    /// Reads the subheader key for a high byte from the array of 16-bit keys that starts at table
    /// offset 6. A key of 0 marks the code as single-byte.
    /// </summary>
    private int GetSubHeaderKey(int highByte)
    {
        return table.ReadUInt16(6 + highByte * 2);
    }

    /// <summary>
    /// The subheader fields are read at key + 6: first code at +0, entry count at +2, delta at +4
    /// (signed) and range offset at +6.
    /// </summary>
    private int GetFirstCode(int highByte)
    {
        int key = GetSubHeaderKey(highByte);
        return table.ReadUInt16(key + 6);
    }

    private int GetEntryCount(int highByte)
    {
        int key = GetSubHeaderKey(highByte);
        return table.ReadUInt16(key + 6 + 2);
    }

    private int GetIdRangeOffset(int highByte)
    {
        int key = GetSubHeaderKey(highByte);
        return table.ReadUInt16(key + 6 + 6);
    }

    private int GetIdDelta(int highByte)
    {
        int key = GetSubHeaderKey(highByte);
        return table.ReadInt16(key + 6 + 4);
    }

    public int GetSegmentFormat(int code)
    {
        int highByte = code >> 8 & 255;
        if (GetSubHeaderKey(highByte) == 0)
        {
            return 1;
        }
        return 2;
    }

    public override int GetOffsetAt(int code)
    {
        if (code > 65535)
        {
            return RecordTable7.NotFound;
        }
        // For code 0x8141, highByte is 0x81 and lowByte is 0x41.
        int highByte = code >> 8 & 255;
        int lowByte = code & 255;
        int key = GetSubHeaderKey(highByte);
        // With key 0, the high byte is moved into the low position and subheader 0 is used for the
        // lookup.
        if (key == 0)
        {
            lowByte = highByte;
            highByte = 0;
        }
        int firstCode = GetFirstCode(highByte);
        int entryCount = GetEntryCount(highByte);
        // With firstCode 0x40 and entryCount 0x3F, only low bytes 0x40 through 0x7E pass.
        if (lowByte < firstCode || lowByte >= firstCode + entryCount)
        {
            return RecordTable7.NotFound;
        }
        int rangeOffset = GetIdRangeOffset(highByte);
        int position = key + 6 + rangeOffset + (lowByte - firstCode) * 2;
        int glyph = table.ReadUInt16(position);
        // A stored value of 0 means no glyph, and it is reported as NotFound before any delta is
        // added.
        if (glyph == 0)
        {
            return RecordTable7.NotFound;
        }
        if (key == 0)
        {
            return glyph;
        }
        int delta = GetIdDelta(highByte);
        // The delta is added with 16-bit wraparound, so glyph 65535 with delta 2 gives 1.
        return (glyph + delta) & 65535;
    }

    public override int GetCount()
    {
        return table.ReadUInt16(4);
    }

    /// <summary>
    /// Every code from 0 to 65535 is enumerated, whether or not it maps to a glyph.
    /// </summary>
    public override ICursor<int> CreateEnumerator()
    {
        return new RangeSequence.RangeCursor(0, 65535);
    }

    internal sealed class CmapFormat4Factory : RangeSequence.ProviderFactoryBase
    {
        protected override CachedValue Create(BigEndianTable data)
        {
            return new CmapFormat4(data, GetTargetObject());
        }
    }
}
