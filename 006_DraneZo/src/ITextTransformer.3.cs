/// <summary>
/// Normalizes and escapes whole strings or single characters, and encodes a character into a
/// caller-owned buffer passed by ref.
/// </summary>
internal interface ITextTransformer
{
    string Normalize(string text);
    string Escape(string text, bool quote, bool strict);
    char Normalize(char value);
    char Escape(char value);
    void Encode(char value, ref CharBuffer buffer);
}
