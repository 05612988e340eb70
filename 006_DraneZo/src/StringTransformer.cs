/// <summary>
/// Shared encoder that converts input to prefixed camel case with a fixed prefix.
/// </summary>
internal sealed class StringTransformer : IEncoder
{
    public static readonly IEncoder Instance = new StringTransformer();

    public string Encode(string style)
    {return StringCasing.ToPrefixedCamelCase(style, StringDecoder2.GetString(1580698598));}
}
