/// <summary>
/// Supplies its name as a string from StringDecoder2 under a fixed key.
/// </summary>
internal sealed class NameProvider7 : MarkerKind2
{
    public override string __nfbaf5ecad6242dc7b16da0df()
    {
        return StringDecoder2.GetString(1580928768);
    }
}
