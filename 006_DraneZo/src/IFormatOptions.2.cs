/// <summary>
/// Formats an integer index as text, optionally with an upper-case flag.
/// </summary>
internal interface IFormatOptions
{
    string FormatIndex(int index);
    string FormatIndex(int index, bool upperCase);
}
