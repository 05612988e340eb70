/// <summary>
/// Escapes and normalizes strings or characters, and encodes a character into a CharBuffer by
/// reference.
/// </summary>
internal interface ITextEscaper
{
    string Escape(string text);
    string Normalize(string text, bool trim, bool collapse);
    char Escape(char value);
    char Normalize(char value);
    void Encode(char value, ref CharBuffer buffer);
}
