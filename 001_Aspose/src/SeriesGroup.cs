/// <summary>
/// Reads a length-delimited group of tagged fields. Kind 1 gives a count and allocates that many
/// fresh MessageRecord items, and each kind 2 field fills the next item in order. Kind 0 ends the
/// group, and other kinds are skipped by their payload.
/// </summary>
internal sealed class SeriesGroup
{
    internal uint Count;

    internal MessageRecord[] Items;

    internal SeriesGroup()
    {
    }

    internal void ReadItems(RecordReader4 reader)
    {
        reader.ReadLengthAndPush();
        int itemIndex = 0;
        while (true)
        {
            ParseToken token = reader.ReadTag();
            int kind = token.Kind;
            switch (kind)
            {
                case 0:
                    return;
                case 1:
                    this.Count = reader.ReadUInt32();
                    // Counts above int.MaxValue are rejected before allocation, because the array
                    // length is an int.
                    if (this.Count > (uint)int.MaxValue)
                    {
                        throw new System.IO.InvalidDataException();
                    }
                    this.Items = new MessageRecord[(int)this.Count];
                    for (int i = 0; (long)i < (long)this.Count; i++)
                    {
                        this.Items[i] = new MessageRecord();
                    }
                    continue;
                case 2:
                    // A kind 2 field that arrives before any count, or after all allocated items
                    // are filled, is treated as invalid data.
                    if (this.Items == null || itemIndex >= this.Items.Length)
                    {
                        throw new System.IO.InvalidDataException();
                    }
                    this.Items[itemIndex].MergeFrom(reader);
                    itemIndex++;
                    continue;
            }
            reader.SkipField(token.Payload);
        }
    }
}
