/// <summary>
/// Mutable struct of five strings: a key, a value, and prefix, suffix and format text.
/// </summary>
internal struct KeyValueEntry
{
    public string Key;
    public string Value;
    public string Prefix;
    public string Suffix;
    public string Format;
}
