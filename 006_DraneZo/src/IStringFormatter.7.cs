/// <summary>
/// Formats an integer index as a string, either alone or with a boolean flag.
/// </summary>
internal interface IStringFormatter
{
    string FormatIndex(int index);
    string FormatIndexWithFlag(int index, bool flag);
}
