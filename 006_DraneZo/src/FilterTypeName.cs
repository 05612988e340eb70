/// <summary>
/// Command whose only override returns one fixed text from StringDecoder2.
/// </summary>
internal sealed class FilterTypeName : CommandBase2
{
    public override string __nfbaf5ecad6242dc7b16da0df()
    {
        return StringDecoder2.GetString(1580251155);
    }
}
