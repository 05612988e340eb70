/// <summary>
/// Converts chars and ints, nullable or not, to text, parses ints and chars back, and exposes two
/// text values.
/// </summary>
interface ITextConverter
{
    string ToText(char value);
    string ToText(char? value);
    string ToText(int value);
    string ToText(int? value);
    int ParseInt(string text);
    int ParseInt(char value);
    char ParseChar(string text);
    string GetText();
    string GetDisplayText();
}
