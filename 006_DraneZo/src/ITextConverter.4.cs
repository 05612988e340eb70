/// <summary>
/// Converts chars and ints, nullable or not, to text, counts characters, returns a first character,
/// and supplies label and summary text.
/// </summary>
internal interface ITextConverter
{
    string ToText(char value);
    string ToText(char? value);
    string ToText(int value);
    string ToText(int? value);
    int CountCharacters(string text);
    int CountCharacters(char value);
    char GetFirstCharacter(string text);
    string GetLabelText();
    string GetTextSummary();
}
