/// <summary>
/// Formats an integer as a string, with an overload that chooses upper case.
/// </summary>
internal interface INumberFormatter
{
    string Format(int value);
    string Format(int value, bool upperCase);
}
