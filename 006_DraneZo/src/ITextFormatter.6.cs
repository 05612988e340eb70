/// <summary>
/// Formats an integer as text, with an overload that takes an upper-case flag.
/// </summary>
internal interface ITextFormatter
{
    string Format(int value);
    string Format(int value, bool upperCase);
}
