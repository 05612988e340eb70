/// <summary>
/// Formats an int as text, with a second form that takes a flag for showing its sign.
/// </summary>
internal interface INumberFormatter
{
    string Format(int value);
    string FormatWithSign(int value, bool withSign);
}
