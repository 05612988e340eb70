/// <summary>
/// Converts chars and ints, nullable or not, to strings and back, and reports the decimal and group
/// separator strings.
/// </summary>
internal interface IValueFormatter
{
    string FormatValue(char value);
    string FormatValue(char? value);
    string FormatValue(int value);
    string FormatValue(int? value);
    int ParseValue(string text);
    int ParseValue(char value);
    char ParseChar(string text);
    string GetDecimalSeparator();
    string GetGroupSeparator();
}
