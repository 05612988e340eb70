/// <summary>
/// Returns a label that StringDecoder2 decodes from a fixed integer key.
/// </summary>
internal sealed class StringLabelProvider : ProviderRegistry3
{
    public override string __nfbaf5ecad6242dc7b16da0df()
    {
        return StringDecoder2.GetString(1580497591);
    }
}
