/// <summary>
/// Two shared ErrorInfo5 instances with codes 1 and 2, each paired with a decoded string.
/// </summary>
internal static class KnownKeys
{
    public static ErrorInfo5 PrimaryKey = new ErrorInfo5(1u, StringDecoder2.GetString(1580590392));

    public static ErrorInfo5 SecondaryKey = new ErrorInfo5(2u, StringDecoder2.GetString(1580590590));
}
