/// <summary>
/// Escapes and unescapes whole strings and single characters. String unescaping takes strict and
/// keep-unknown flags, and WriteChar writes one char through a ref target.
/// </summary>
internal interface ITextEscaper
{
    string Escape(string text);
    string Unescape(string text, bool strict, bool keepUnknown);
    char Escape(char value);
    char Unescape(char value);
    void WriteChar(char value, ref ICharRef target);
}
