using System.Collections.Generic;

/// <summary>
/// Header with a table of entries read from big-endian data.
/// </summary>
internal sealed class ImageHeader2
{
    /// <summary>
    /// Leading 32-bit value
    /// </summary>
    public uint Flags;

    /// <summary>
    /// Count of entries
    /// </summary>
    public ushort EntryCount;

    public ushort MajorVersion;

    public ushort MinorVersion;

    public ushort HeaderSize;

    /// <summary>
    /// Entries
    /// </summary>
    public TableRecord5[] Entries;

    /// <summary>
    /// Constructor
    /// 
    /// </summary>
    /// <param name="data">file data</param>
    public ImageHeader2(byte[] data)
    {
        BigEndianReader2 reader = new BigEndianReader2(data);
        Flags = reader.ReadUInt32();
        EntryCount = reader.ReadUInt16();
        MajorVersion = reader.ReadUInt16();
        MinorVersion = reader.ReadUInt16();
        HeaderSize = reader.ReadUInt16();

        // EntryCount comes straight from the data, so a large value reads up to 65535 records of
        // 16 bytes each.
        var records = new List<TableRecord5>(EntryCount);
        {
            for (int i = 0; i < EntryCount; i++)
            {
                TableRecord5 record = new TableRecord5();
                record.Tag = FourCcCodes.FormatFourCc(reader.ReadUInt32());
                record.Checksum = reader.ReadUInt32();
                record.Offset = reader.ReadUInt32();
                record.Length = reader.ReadUInt32();
                // Entries with the LookupKey25 tag are dropped, and EntryCount is then reduced to
                // the number kept, so it may differ from the value in the data.
                if (record.Tag != FourCcCodes.LookupKey25)
                {
                    records.Add(record);
                }
            }

            EntryCount = (ushort)records.Count;
            Entries = records.ToArray();
        }
    }
}
