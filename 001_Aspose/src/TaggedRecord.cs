/// <summary>
/// Holds a label and a sequence number read from a length-prefixed record of tagged fields.
/// </summary>
internal sealed class TaggedRecord
{
    internal string label;

    internal uint sequence;

    public TaggedRecord()
    {
    }

    internal void MergeFrom(RecordReader4 c)
    {
        c.ReadLengthAndPush();
        // Tags are read until one of kind 0 ends the record. Kind 1 sets the label and kind 2 sets
        // the sequence, and a repeated tag overwrites the earlier value. Unknown kinds are skipped
        // by their payload.
        while (true)
        {
            ParseToken parseToken = c.ReadTag();
            switch (parseToken.Kind)
            {
                case 0:
                    break;
                case 1:
                    this.label = c.ReadString();
                    continue;
                case 2:
                    this.sequence = c.ReadUInt32();
                    continue;
                default:
                    {
                        c.SkipField(parseToken.Payload);
                        continue;
                    }
            }

            break;
        }
    }
}
