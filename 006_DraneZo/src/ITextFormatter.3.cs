/// <summary>
/// Formats a string under a bool option and returns the resulting string.
/// </summary>
internal interface ITextFormatter
{
    string Format(string p0, bool p1);
}
