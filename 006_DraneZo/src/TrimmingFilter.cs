/// <summary>
/// Encodes values with ToPrefixedCamelCase using one decoded prefix, shared through Instance.
/// </summary>
internal sealed class TrimmingFilter : IEncoder
{
    public static readonly IEncoder Instance = new TrimmingFilter();

    public string Encode(string value)
    {
        return StringCasing.ToPrefixedCamelCase(value, StringDecoder2.GetString(1580711826));
    }
}
