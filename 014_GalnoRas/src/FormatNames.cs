/// <summary>
/// Holds the format names "xml" and "json" as compile-time constants.
/// </summary>
internal sealed class FormatNames
{
    public const string XML = "xml";

    public const string JSON = "json";

    public FormatNames()
    {
    }
}
