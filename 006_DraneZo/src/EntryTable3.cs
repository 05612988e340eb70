/*
 * Reads and writes a binary table made of a header count, that many TableHeader2 records, and then
 * for each header an offset followed by the PackedRecord3 records it holds. The number of records
 * after each offset comes from the matching header's GetEntryCount, so all headers are read before
 * any offset. WriteContent recomputes the count from the entries list and writes the same layout.
 */
using System.Collections.Generic;
using System.IO;

/// <summary>
/// Table of headers with their offsets and records
/// </summary>
internal sealed class EntryTable3 : BinaryRecord10
{
    /// <summary>
    /// Number of headers
    /// </summary>
    private uint count;

    /// <summary>
    /// Offsets
    /// </summary>
    private uint[] offsets;

    /// <summary>
    /// Headers
    /// </summary>
    private List<TableHeader2> entries = new List<TableHeader2>();

    /// <summary>
    /// Constructor
    /// </summary>
    public EntryTable3()
    {
    }

    public uint[] GetOffsets()
    {
        return offsets;
    }

    public void SetOffsets(uint[] value)
    {
        offsets = value;
    }

    public List<TableHeader2> GetEntries()
    {
        return entries;
    }

    public void SetEntries(List<TableHeader2> value)
    {
        entries = value;
    }

    protected override void ReadContent(BinaryReader reader)
    {
        count = reader.ReadUInt32();
        Stream input = reader.BaseStream;
        // On seekable streams a count larger than the remaining bytes divided by four fails before
        // any allocation, so 40 bytes left allow at most 10; unseekable streams skip this check.
        if (input.CanSeek && count > (input.Length - input.Position) / 4)
        {
            throw new EndOfStreamException();
        }
        for (int i = 0; i < count; i++)
        {
            TableHeader2 header = new TableHeader2();
            header.ReadFrom(reader);
            entries.Add(header);
        }
        offsets = new uint[(int)count];
        for (int i = 0; i < count; i++)
        {
            offsets[i] = reader.ReadUInt32();
            for (int j = 0; j < entries[i].GetEntryCount(); j++)
            {
                PackedRecord3 record = new PackedRecord3();
                record.ReadFrom(reader);
                // Records are stored by index into the header's existing entries, which must
                // already have GetEntryCount slots.
                entries[i].GetEntries()[j] = record;
            }
        }
    }

    protected override void WriteContent(BinaryWriter writer)
    {
        count = (uint)entries.Count;
        writer.Write(count);
        foreach (TableHeader2 header in entries)
        {
            header.WriteTo(writer);
        }
        // Every header without an offset is written with uint.MaxValue as its offset.
        if ((offsets == null || offsets.Length < count) && count > 0u)
        {
            // Existing offsets are kept by index: two stored offsets and three headers write
            // old[0], old[1] and uint.MaxValue.
            uint[] old = offsets;
            offsets = new uint[(int)count];
            for (int i = 0; i < count; i++)
            {
                offsets[i] = (old != null && i < old.Length) ? old[i] : uint.MaxValue;
            }
        }
        for (int i = 0; i < count; i++)
        {
            writer.Write(offsets[i]);
            for (int j = 0; j < entries[i].GetEntryCount(); j++)
            {
                entries[i].GetEntries()[j].WriteTo(writer);
            }
        }
    }
}
