/// <summary>
/// Overrides one member so that it returns a fixed decoded string.
/// </summary>
internal sealed class XmlNamespaceProvider : ChannelMode2
{
    public override string __nfbaf5ecad6242dc7b16da0df()
    {
        return StringDecoder2.GetString(1581240285);
    }
}
