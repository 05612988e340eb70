/// <summary>
/// Converts between chars, ints and their string forms, with nullable overloads, and exposes
/// separator and prefix strings.
/// </summary>
internal interface IValueFormatter2
{
    string FormatValue(char value);
    string FormatValue(System.Nullable<char> value);
    string FormatValue(int value);
    string FormatValue(System.Nullable<int> value);
    int ToIndex(string value);
    int ToIndex(char value);
    char ToChar(string value);
    string GetSeparator();
    string GetPrefix();
}
