/// <summary>
/// Exposes text, its tokens and chars, and a per-character mapping.
/// </summary>
internal interface ITextTokenizer
{
    string GetText();
    char MapChar(char value);
    string[] GetTokens();
    char[] GetChars();
}
