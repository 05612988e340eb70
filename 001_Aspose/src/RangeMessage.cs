/// <summary>
/// Holds a start and end value read from a tagged record stream: Parse reads tags until kind 0,
/// stores kind 1 as StartValue and kind 2 as EndValue, and skips any other tag by its payload, so
/// absent fields stay 0.
/// </summary>
internal sealed class RangeMessage
{
    internal double StartValue;
    internal double EndValue;

    internal RangeMessage()
    {
    }

    internal static RangeMessage Default = new RangeMessage();

    internal static RangeMessage Parse(RecordReader4 reader)
    {
        RangeMessage message = new RangeMessage();
        reader.Begin();
        while (true)
        {
            ParseToken token = reader.ReadTag();
            switch (token.Kind)
            {
                case 0:
                    return message;
                case 1:
                    message.StartValue = reader.ReadDouble();
                    continue;
                case 2:
                    message.EndValue = reader.ReadDouble();
                    continue;
            }
            reader.Skip(token.Payload);
        }
    }
}
