/// <summary>
/// Writes a link action whose target is emitted as a text string.
/// </summary>
internal sealed class LinkElementWriter : IFormatter3
{
    private readonly string target;

    public LinkElementWriter(string target)
    {
        this.target = target;
    }

    public override void Format(ContentWriter8 writer)
    {
        writer.WriteRaw(StringDecoder2.GetString(1580290293));
        writer.WriteBeginEntry();
        writer.WriteNameValue(StringDecoder2.GetString(1580290188), StringDecoder2.GetString(1580290176));
        writer.WriteNameValue(StringDecoder2.GetString(1580290198), StringDecoder2.GetString(1580290217));
        writer.WriteTextString(StringDecoder2.GetString(1580290217), target, true);
        writer.WriteEndArray();
    }
}
