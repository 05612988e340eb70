/// <summary>
/// Reads a message from a token stream. Kind 1 sets Code (read as 64-bit, narrowed to int), kind 2
/// sets Amount and kind 3 sets Enabled. Kind 0 ends the message, and any other kind is skipped by
/// its payload. Absent fields keep their defaults; repeated ones overwrite earlier values.
/// </summary>
internal sealed class PayloadMessage4
{
    internal int Code;
    internal int Amount;
    internal bool Enabled;
    public PayloadMessage4()
    {
    }
    internal static PayloadMessage4 Read(RecordReader4 reader)
    {
        PayloadMessage4 message = new PayloadMessage4();
        reader.BeginMessage();
        while (true)
        {
            ParseToken token = reader.ReadToken();
            switch (token.Kind)
            {
                case 0:
                    return message;
                case 1:
                    message.Code = (int)reader.ReadInt64();
                    continue;
                case 2:
                    message.Amount = reader.ReadInt32();
                    continue;
                case 3:
                    message.Enabled = reader.ReadBoolean();
                    continue;
            }
            reader.Skip(token.Payload);
        }
    }
}
