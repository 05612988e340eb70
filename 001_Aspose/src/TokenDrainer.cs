/// <summary>
/// Consumes one length-prefixed block from the reader, skipping each field's payload until ReadTag
/// returns a token of kind 0.
/// </summary>
internal sealed class TokenDrainer
{
    internal RecordItem2[] items = null;

    internal TokenDrainer()
    {
    }

    internal void Drain(RecordReader4 reader)
    {
        reader.ReadLengthAndPush();
        ParseToken v;
        while ((v = reader.ReadTag()).Kind != 0)
        {
            reader.SkipField(v.Payload);
        }
    }
}
