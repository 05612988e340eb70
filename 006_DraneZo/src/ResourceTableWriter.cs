/// <summary>
/// Serializes a font table into one big-endian binary: a 44-byte header, a 20-byte directory row
/// per entry, then each entry's data, padded to 4-byte boundaries. Serialize collects the entries
/// in ascending key order and may compress each one's bytes, then sizes the output from the stored
/// lengths. This lets the offsets written by WriteDirectory match where WriteTableData later places
/// the data. The header also records the size the entries would take uncompressed and a revision
/// split out of the head entry.
/// </summary>
internal sealed class ResourceTableWriter
{
    /// <summary>
    /// One table entry: its key, original size and checksum taken from the table, and the bytes
    /// actually written, which may be compressed.
    /// </summary>
    private sealed class ResourceEntry
    {
        private long key;

        private long size;

        private long checksum;

        private byte[] data;

        public void SetKey(int value)
        {
            key = value;
        }

        public void SetSize(int value)
        {
            size = value;
        }

        public void SetChecksum(long value)
        {
            checksum = value;
        }

        public void SetData(byte[] value)
        {
            data = value;
        }

        public int DataLength()
        {
            return data.Length;
        }

        public long GetSize()
        {
            return size;
        }

        public int WriteEntryHeader(ByteStreamWriter2 writer, int dataOffset, int position)
        {
            int num = position;
            num += writer.WriteUInt32BigEndian(num, key);
            num += writer.WriteUInt32BigEndian(num, dataOffset);
            num += writer.WriteUInt32BigEndian(num, data.Length);
            num += writer.WriteUInt32BigEndian(num, size);
            num += writer.WriteUInt32BigEndian(num, checksum);
            // Always 20 bytes: five 32-bit fields, with the stored length and the original size
            // written side by side.
            return 20;
        }

        public int WriteEntryData(ByteStreamWriter2 writer, int offset)
        {
            if (data.Length == 0)
            {
                return 0;
            }
            writer.WriteBytes(offset, data, 0, data.Length);
            return DataLength();
        }
    }

    protected bool compressLarge;

    public ByteStreamWriter2 Serialize(FontTable table)
    {
        global::System.Collections.Generic.List<ResourceTableWriter.ResourceEntry> list = CollectEntries(table);
        // Worked sizes: two entries with stored data of 5 and 8 bytes give 44 + 40 + 16 = 100,
        // since 5 pads to 8 and 8 more makes 16.
        int num = 44 + DirectorySize(list) + CompressedDataSize(list);
        ByteStreamWriter2 writer = ByteStreamWriter2.Create(num);
        int num2 = 0;
        num2 += WriteHeader(writer, num2, list, table.GetFormatId(), num, GetRevisionHigh(table), GetRevisionLow(table));
        num2 += WriteDirectory(writer, num2, list);
        num2 += WriteTableData(writer, num2, list);
        return writer;
    }

    private static int GetRevisionHigh(FontTable table)
    {
        // The value ReadIntAt4 reads from the head entry is split in two: its top 16 bits become
        // the high revision and its low 16 bits the low revision.
        return ((SectionHeader)(object)table.FindEntry(FontTableTags.HeadTag)).ReadIntAt4() >> 16 & 0xFFFF;
    }

    private static int GetRevisionLow(FontTable table)
    {
        return ((SectionHeader)(object)table.FindEntry(FontTableTags.HeadTag)).ReadIntAt4() & 0xFFFF;
    }

    private static int Align4(int value)
    {
        // Rounds up to a multiple of 4: 5 becomes 8, 8 stays 8, and 0 stays 0.
        return value + 3 & -4;
    }

    private static int DirectorySize(global::System.Collections.Generic.List<ResourceTableWriter.ResourceEntry> entries)
    {
        return 20 * entries.Count;
    }

    private static int CompressedDataSize(global::System.Collections.Generic.List<ResourceTableWriter.ResourceEntry> entries)
    {
        int num = 0;
        foreach (ResourceTableWriter.ResourceEntry item in entries)
        {
            num += item.DataLength();
            // Padding follows every entry, including the last, which matches how WriteTableData
            // advances.
            num = Align4(num);
        }
        return num;
    }

    private static int WriteHeader(ByteStreamWriter2 writer, int position, global::System.Collections.Generic.List<ResourceTableWriter.ResourceEntry> entries, int formatId, int totalLength, int revisionHigh, int revisionLow)
    {
        int num = position;
        num += writer.WriteUInt32BigEndian(num, 2001684038L);
        num += writer.WriteUInt32BigEndian(num, formatId);
        num += writer.WriteUInt32BigEndian(num, totalLength);
        num += writer.WriteUInt16BigEndian(num, entries.Count);
        num += writer.WriteUInt16BigEndian(num, 0);
        // Uncompressed size: the original sizes, each padded to 4, plus a 12-byte base and 16
        // bytes per entry.
        num += writer.WriteUInt32BigEndian(num, UncompressedTablesSize(entries) + UncompressedHeaderSize(entries));
        num += writer.WriteUInt16BigEndian(num, revisionHigh);
        num += writer.WriteUInt16BigEndian(num, revisionLow);
        // Five zero words complete the 44-byte header.
        num += writer.WriteUInt32BigEndian(num, 0L);
        num += writer.WriteUInt32BigEndian(num, 0L);
        num += writer.WriteUInt32BigEndian(num, 0L);
        num += writer.WriteUInt32BigEndian(num, 0L);
        num += writer.WriteUInt32BigEndian(num, 0L);
        return 44;
    }

    private static int UncompressedHeaderSize(global::System.Collections.Generic.List<ResourceTableWriter.ResourceEntry> entries)
    {
        return 12 + 16 * entries.Count;
    }

    private static int UncompressedTablesSize(global::System.Collections.Generic.List<ResourceTableWriter.ResourceEntry> entries)
    {
        int num = 0;
        foreach (ResourceTableWriter.ResourceEntry item in entries)
        {
            num += (int)item.GetSize();
            num = Align4(num);
        }
        return num;
    }

    private static int WriteDirectory(ByteStreamWriter2 writer, int position, global::System.Collections.Generic.List<ResourceTableWriter.ResourceEntry> entries)
    {
        int num = position;
        // Data starts at the aligned end of the directory. At position 44 with stored lengths 5
        // and 8, the offsets are 84 and then 92.
        int num2 = Align4(position + DirectorySize(entries));
        foreach (ResourceTableWriter.ResourceEntry item in entries)
        {
            num += item.WriteEntryHeader(writer, num2, num);
            num2 += item.DataLength();
            num2 = Align4(num2);
        }
        // Each row adds 20, so this equals the distance advanced.
        return DirectorySize(entries);
    }

    private static int WriteTableData(ByteStreamWriter2 writer, int position, global::System.Collections.Generic.List<ResourceTableWriter.ResourceEntry> entries)
    {
        // Starts at the aligned end of the directory, so each entry's data lands on the offset
        // WriteDirectory recorded for it.
        int i = Align4(position);
        foreach (ResourceTableWriter.ResourceEntry item in entries)
        {
            i += item.WriteEntryData(writer, i);
            i = Align4(i);
        }
        // The length returned includes any leading alignment and the padding after the last entry.
        return i - position;
    }

    private global::System.Collections.Generic.List<ResourceTableWriter.ResourceEntry> CollectEntries(FontTable table)
    {
        global::System.Collections.Generic.List<ResourceTableWriter.ResourceEntry> list = new global::System.Collections.Generic.List<ResourceTableWriter.ResourceEntry>();
        // Copying the map into a SortedList puts the entries, and their directory rows, in
        // ascending key order.
        foreach (int key in new global::System.Collections.Generic.SortedList<int, TypedElement>((global::System.Collections.Generic.IDictionary<int, TypedElement>)table.GetEntryMap()).Keys)
        {
            TypedElement element = table.FindEntry(key);
            ResourceTableWriter.ResourceEntry entry = new ResourceTableWriter.ResourceEntry();
            entry.SetKey(key);
            entry.SetSize(element.GetLength());
            entry.SetChecksum(element.GetLongValue());
            FillData(entry, element);
            list.Add(entry);
        }
        return list;
    }

    private void FillData(ResourceTableWriter.ResourceEntry entry, TypedElement element)
    {
        int length = element.GetLength();
        byte[] array = new byte[length];
        element.GetReader().ReadBytes(0, array, 0, length);
        // With compressLarge set, entries under 100 bytes and loca entries are kept raw. Every
        // other entry, and every entry when the flag is clear, is compressed.
        if (compressLarge && (length < 100 || element.GetKind() == FontTableTags.LocaTag))
        {
            entry.SetData(array);
            return;
        }
        using (global::System.IO.MemoryStream memoryStream = new global::System.IO.MemoryStream())
        {
            global::System.IO.Stream stream = new CompressionStream3(memoryStream, CompressionMode3.Compress, CompressionLevel.BestCompression);
            using (stream)
            {
                stream.Write(array, 0, array.Length);
            }
            byte[] array2 = memoryStream.ToArray();
            // Compressed bytes are kept only when strictly shorter than the original, so the
            // stored length never exceeds the original size.
            entry.SetData((array2.Length < length) ? array2 : array);
        }
    }
}
