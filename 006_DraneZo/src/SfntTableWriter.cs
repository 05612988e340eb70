/// <summary>
/// Assembles a font file in the sfnt layout from tables keyed by integer tag. Tables are collected
/// with AddEntry, where the first table for a tag wins. Build adds the options' encoder as the head
/// table, then writes a 12-byte header, one 16-byte record per table in ascending tag order, and
/// each table's bytes padded to a 4-byte boundary. Record checksums are written as zero.
/// </summary>
internal sealed class SfntTableWriter {
    private System.Collections.Generic.Dictionary<int, BigEndianTable> tables;
    private EncoderConfig options;

    public SfntTableWriter() {
        tables = new System.Collections.Generic.Dictionary<int, BigEndianTable>();
        options = new EncoderConfig();
    }

    private static int SfntVersion = 65536;
    private static int HeaderSize = 12;
    private static int TableRecordSize = 16;
    private static int Alignment = 4;

    public EncoderConfig GetOptions() {
        return options;
    }

    /// <summary>
    /// A repeated tag is ignored silently, so the table added first is kept.
    /// </summary>
    public void AddEntry(int tag, BigEndianTable table) {
        if (tables.ContainsKey(tag)) {
            return;
        }

        tables.Add(tag, table);
    }

    public void AddEntryFromBytes(int tag, byte[] data) {
        AddEntry(tag, BigEndianTable.FromBytes(data));
    }

    /// <summary>
    /// Big-endian, high byte first; bits above the low 16 are dropped.
    /// </summary>
    private static void WriteUInt16(byte[] buffer, int offset, int value) {
        buffer[offset] = (byte)(value >> 8);
        buffer[offset + 1] = (byte)value;
    }

    private static void WriteUInt32(byte[] buffer, int offset, int value) {
        buffer[offset] = (byte)(value >> 24);
        buffer[offset + 1] = (byte)(value >> 16);
        buffer[offset + 2] = (byte)(value >> 8);
        buffer[offset + 3] = (byte)value;
    }

    public byte[] Build() {
        // Since duplicates are ignored, an earlier head table keeps priority over the encoder, and
        // Build always has at least one entry.
        AddEntry(FontTableTags.HeadTag, options.GetEncoder());
        byte[] data;
        int recordOffset, tableCount, dataOffset;
        System.Collections.Generic.List<int> tags = new System.Collections.Generic.List<int>();
        int totalSize, searchEntries;
        BigEndianTable table;
        int length;
        foreach (int tag in tables.Keys) {
            tags.Add(tag);
        }
        tags.Sort();
        tableCount = tables.Count;
        totalSize = HeaderSize + TableRecordSize * tableCount;
        foreach (System.Collections.Generic.KeyValuePair<int, BigEndianTable> entry in tables) {
            if (entry.Value != null) {
                // Each length rounds up to a multiple of 4 because + binds tighter than &: 13
                // becomes 16 and 16 stays 16. Null tables take record space only.
                totalSize += entry.Value.Remaining() + Alignment - 1 & -Alignment;
            }
        }
        data = new byte[totalSize];
        WriteUInt32(data, 0, SfntVersion);
        WriteUInt16(data, 4, tableCount);
        searchEntries = GetSearchEntryCount(tableCount);
        // With 9 tables: search entries 8, searchRange 128, entrySelector 3, rangeShift 16.
        WriteUInt16(data, 6, searchEntries * TableRecordSize);
        WriteUInt16(data, 8, FloorLog2(searchEntries));
        WriteUInt16(data, 10, (tableCount - searchEntries) * TableRecordSize);
        recordOffset = HeaderSize;
        dataOffset = HeaderSize + TableRecordSize * tableCount;
        foreach (int tag in tags) {
            table = tables[tag];
            WriteUInt32(data, recordOffset, tag);
            WriteUInt32(data, recordOffset + 4, 0);
            if (table == null) {
                WriteUInt32(data, recordOffset + 8, 0);
                WriteUInt32(data, recordOffset + 12, 0);
            } else {
                WriteUInt32(data, recordOffset + 8, dataOffset);
                length = table.Remaining();
                WriteUInt32(data, recordOffset + 12, length);
                table.ReadBytes(0, data, dataOffset, length);
                // Padding bytes stay zero because the array is freshly allocated.
                dataOffset += length + Alignment - 1 & -Alignment;
            }
            recordOffset += TableRecordSize;
        }
        return data;
    }

    /// <summary>
    /// Smears the top set bit into every lower bit, then subtracts the smeared value shifted right
    /// by one: 9 becomes 15, and 15 - 7 = 8; 0 gives 0.
    /// </summary>
    public static int HighestPowerOf2(int value) {
        value |= value >> 1;
        value |= value >> 2;
        value |= value >> 4;
        value |= value >> 8;
        value |= value >> 16;
        return value - (value >>> 1);
    }

    /// <summary>
    /// Binary search over halves, quarters and so on: for 8 the checks add 16, 8 and 4 to the
    /// starting 1, giving 29, and the final top-bit step subtracts 1, leaving 28.
    /// </summary>
    public static int CountLeadingZeros(int value) {
        if (value == 0) {
            return 32;
        }

        int count = 1;
        if (value >>> 16 == 0) {
            count += 16;
            value <<= 16;
        }

        if (value >>> 24 == 0) {
            count += 8;
            value <<= 8;
        }

        if (value >>> 28 == 0) {
            count += 4;
            value <<= 4;
        }

        if (value >>> 30 == 0) {
            count += 2;
            value <<= 2;
        }

        count -= value >>> 31;
        return count;
    }

    private static int GetSearchEntryCount(int tableCount) {
        return HighestPowerOf2(tableCount);
    }

    private static int FloorLog2(int value) {
        return 31 - CountLeadingZeros(value);
    }
}
