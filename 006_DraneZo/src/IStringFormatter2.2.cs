/// <summary>
/// Formats an integer as a string, optionally in upper case.
/// </summary>
internal interface IStringFormatter2
{
    string Format(int value);
    string Format(int value, bool upperCase);
}
