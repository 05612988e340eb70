/// <summary>
/// Names this marker kind by returning a fixed string from StringDecoder2.
/// </summary>
internal sealed class ProviderName2 : MarkerKind2
{
    public override string GetName()
    {
        return StringDecoder2.GetString(1579437312);
    }
}
