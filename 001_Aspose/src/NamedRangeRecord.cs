/// <summary>
/// Holds a name read from a NamedRange record. Read returns null when no reader is found for the
/// record at index. ReadFields then walks tokens until kind 0, takes kind 2 as the name (a later
/// one overwrites an earlier one) and skips every other token by its payload.
/// </summary>
internal sealed class NamedRangeRecord
{
    internal string Name;

    public NamedRangeRecord()
    {
    }

    internal static NamedRangeRecord Read(ParseContext context, ProtoRecord record, int index)
    {
        RecordReader4 reader = context.asoj(index, RecordId.NamedRange, record, true);
        if (reader != null)
        {
            NamedRangeRecord result = new NamedRangeRecord();
            result.ReadFields(reader, 1);
            return result;
        }
        return null;
    }

    private void ReadFields(RecordReader4 reader, int depth)
    {
        // Read always passes depth 1, so this branch is not taken on that path.
        if (depth < 0)
        {
            reader.bqzm();
        }
        while (true)
        {
            ParseToken token = reader.bqyr();
            switch (token.Kind)
            {
                case 0:
                    return;
                case 2:
                    this.Name = reader.bqzb();
                    break;
                default:
                    reader.bqyq(token.Payload);
                    break;
            }
        }
    }
}
