/// <summary>
/// Transliterates and normalizes whole strings and single chars, and appends a char into a
/// CharBuffer3 passed by ref.
/// </summary>
internal interface IStringOps
{
    string TransliterateText(string text);

    string NormalizeText(string text, bool first, bool second);

    char TransliterateChar(char value);

    char NormalizeChar(char value);

    void AppendChar(char value, ref CharBuffer3 buffer);
}
