/// <summary>
/// Text provider that gives its text whole, as lines or as chars, and converts single characters.
/// </summary>
internal interface ITextSource {
    string GetText();
    char ConvertChar(char value);
    string[] GetLines();
    char[] GetChars();
}
