/// <summary>
/// Reads one message record field by field. After BeginMessage, it takes tokens until one of kind 0
/// ends the message, then returns the record. Kinds 1, 3, 4, 5 and 18 fill the matching fields.
/// Kind 10 is drained through ParserState without being stored, and any other kind is skipped by
/// its payload, so fields missing from the input keep their defaults.
/// </summary>
internal sealed class MessageRecord2
{
    internal int Ordinal;
    internal string Label;
    internal string Caption;
    internal string Footer;
    internal long Stamp;
    internal static MessageRecord2 Read(RecordReader4 reader)
    {
        MessageRecord2 record = new MessageRecord2();
        reader.BeginMessage();
        while (true)
        {
            ParseToken token = reader.ReadToken();
            switch (token.Kind)
            {
                case 0:
                    return record;
                case 1:
                    record.Ordinal = (int)reader.ReadVarint();
                    break;
                case 3:
                    record.Label = reader.ReadString();
                    break;
                case 4:
                    record.Caption = reader.ReadString();
                    break;
                case 5:
                    record.Footer = reader.ReadString();
                    break;
                default:
                    reader.SkipField(token.Payload);
                    break;
                case 10:
                    ParserState.DrainRecords(reader);
                    break;
                case 18:
                    record.Stamp = reader.ReadInt64();
                    break;
            }
        }
    }
}
