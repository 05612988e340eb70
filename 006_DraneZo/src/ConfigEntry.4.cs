/// <summary>
/// Holds a key and a string-to-string property map; both stay null until someone assigns them.
/// </summary>
internal sealed class ConfigEntry
{
    public string? Key;

    public global::System.Collections.Generic.Dictionary<string, string>? Properties;
}
