/// <summary>
/// A binary record holding two parallel lists: short ids and flag entries. Both are serialized as a
/// one-byte count, then all ids, then all entries. ReadContent appends to the existing lists
/// without clearing them. WriteContent takes the count from the id list alone.
/// </summary>
internal sealed class ItemTable2 : BinaryRecord10
{
    private global::System.Collections.Generic.List<short> shortIds = new global::System.Collections.Generic.List<short>();

    private global::System.Collections.Generic.List<PackedFlagsRecord3> entries = new global::System.Collections.Generic.List<PackedFlagsRecord3>();

    public ItemTable2()
    {
    }

    public global::System.Collections.Generic.List<short> GetShortIds()
    {
        return shortIds;
    }

    public global::System.Collections.Generic.List<PackedFlagsRecord3> GetEntries()
    {
        return entries;
    }

    protected override void ReadContent(global::System.IO.BinaryReader br)
    {
        // The count is read as an unsigned byte, so at most 255 ids and 255 entries are read, and
        // both loops use the same count.
        byte count = br.ReadByte();
        int index = default(int);
        for (index = 0; index < count; index++)
        {
            shortIds.Add(br.ReadInt16());
        }
        for (index = 0; index < count; index++)
        {
            PackedFlagsRecord3 entry = new PackedFlagsRecord3();
            entry.ReadFrom(br);
            entries.Add(entry);
        }
    }

    protected override void WriteContent(global::System.IO.BinaryWriter bw)
    {
        short id = default(short);
        // The cast keeps only the low eight bits, so 256 ids write a count of 0 and 300 ids write
        // 44. Every entry is written whatever the count. Both lists must hold equal counts of at
        // most 255 to read back as written.
        byte value = (byte)shortIds.Count;
        bw.Write(value);
        foreach (short item in shortIds)
        {
            id = item;
            bw.Write(id);
        }
        foreach (PackedFlagsRecord3 item2 in entries)
        {
            item2.__nc8fb41e595cffe61f801d7f9(bw);
        }
    }
}
