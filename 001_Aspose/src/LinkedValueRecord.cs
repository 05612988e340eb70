/// <summary>
/// Reads a payload with PayloadMessage4.Read and, when one was parsed, adds it to the builder's
/// Links under this record's Version.
/// </summary>
internal sealed class LinkedValueRecord : Record
{
    public LinkedValueRecord()
    {
    }

    internal override void ReadChunk(RecordReader4 reader, ParseToken token)
    {
        linkValue = PayloadMessage4.Read(reader);
    }

    internal override void Finish(ParseContext context, SheetTableBuilder builder)
    {
        if (linkValue != null)
        {
            builder.Links.Add((object)Version, (object)linkValue);
        }
    }
}
