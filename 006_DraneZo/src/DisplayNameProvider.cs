/// <summary>
/// Registry entry whose single override returns one fixed decoded string.
/// </summary>
internal sealed class DisplayNameProvider : ProviderRegistry3
{
    public override string __nfbaf5ecad6242dc7b16da0df()
    {
        return StringDecoder2.DecodeString(1581218582);
    }
}
