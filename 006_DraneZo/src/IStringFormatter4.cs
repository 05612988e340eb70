/// <summary>
/// Formats an int as a string, with or without an extra boolean flag.
/// </summary>
internal interface IStringFormatter4
{
    string Format(int value);
    string FormatWithFlag(int value, bool flag);
}
