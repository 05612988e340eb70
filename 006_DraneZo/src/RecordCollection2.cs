/// <summary>
/// Holds an ordered list of SprmEntry items stored in binary form as a 16-bit byte length followed
/// by the entries back to back. Equality compares the entries pairwise in order.
/// </summary>
internal sealed class RecordCollection2 : BinaryRecord10
{

    private System.Collections.Generic.List<SprmEntry> records = new System.Collections.Generic.List<SprmEntry>();



    public RecordCollection2()
    {

    }



    public System.Collections.Generic.List<SprmEntry> GetRecords()
    {
        return records;
    }

    protected override void ReadContent(System.IO.BinaryReader reader)
    {
        // The prefix counts bytes of entry data, not entries.
        int length = BinaryHelper.ReadUInt16(reader);

        long end = reader.BaseStream.Position + length;



        // Reads until the position reaches end. For example, a length of 6 with two 3-byte entries
        // reads both, and a length of 0 reads none.
        while (reader.BaseStream.Position < end)
        {
            SprmEntry entry = new SprmEntry();

            entry.ReadFrom(reader);

            records.Add(entry);
        }
    }

    protected override void WriteContent(System.IO.BinaryWriter writer)
    {
        int totalSize = 0;



        foreach (SprmEntry entry in records)
        {
            totalSize += entry.GetTotalSize();
        }

        // The sum of the entry sizes lets ReadContent find where the entries stop; an empty list
        // writes 0.
        BinaryHelper.WriteInt16(writer, totalSize);



        foreach (SprmEntry entry in records)
        {
            entry.WriteTo(writer);
        }
    }

    public override bool Equals(object obj)
    {
        RecordCollection2 other = obj as RecordCollection2;



        if (other == null)
        {
            return false;
        }



        if (records.Count != other.records.Count)
        {
            return false;
        }



        for (int index = 0; index < records.Count; index++)
        {
            // Order matters, so the same entries in a different order compare unequal.
            if (!records[index].Equals(other.records[index]))
            {
                return false;
            }
        }



        return true;
    }
}
