/// <summary>
/// Converts between chars, ints and their text forms, nullable inputs included, and supplies
/// default and empty text values.
/// </summary>
internal interface IValueConverter2
{
    string ToText(char value);
    string ToText(System.Nullable<char> value);
    string ToText(int value);
    string ToText(System.Nullable<int> value);
    int ToCode(string value);
    int ToCode(char value);
    char ToChar(string value);
    string GetDefaultText();
    string GetEmptyText();
}
