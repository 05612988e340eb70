/// <summary>
/// Formats chars and ints, plain or nullable, as text, parses text back to a char, finds the index
/// of a string or char, and reports display text and an encoding name.
/// </summary>
interface ICharFormatter
{
    string Format(char value);
    string FormatNullableChar(char? value);
    string FormatInt(int value);
    string FormatNullableInt(int? value);
    int IndexOf(string value);
    int IndexOfChar(char value);
    char Parse(string text);
    string GetDisplayText();
    string GetEncodingName();
}
