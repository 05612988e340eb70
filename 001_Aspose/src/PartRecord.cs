/*
 * Builds a record from a RecordReader4 by reading tokens until one of kind 0 ends it, storing a
 * payload and a version along the way.
 */
#pragma warning disable CS1591


internal sealed class PartRecord
{
    internal RecordOptions payload;

    internal uint version;

    public PartRecord()
    {
    }

    internal static PartRecord ReadFrom(RecordReader4 reader)
    {
        PartRecord record = new PartRecord();
        reader.bqzm();
        while (true)
        {
            ParseToken token = reader.bqyr();
            // Kind 1 reads the payload, kind 2 the version, and any other kind is handed to bqyq
            // with its payload before the loop reads the next token. A repeated field overwrites
            // the earlier value, and a missing field stays null or 0.
            switch (token.Kind)
            {
                case 0:
                    return record;
                case 1:
                    record.payload = RecordOptions.ReadFrom(reader);
                    break;
                case 2:
                    record.version = reader.bqzd();
                    break;
                default:
                    reader.bqyq(token.Payload);
                    break;
            }
        }
    }
}
