/// <summary>
/// Text source giving text, lines and chars, plus Transliterate, which works one char at a time.
/// </summary>
internal interface ITextSource3
{
    string GetText();

    char Transliterate(char value);

    string[] GetLines();

    char[] GetChars();
}
