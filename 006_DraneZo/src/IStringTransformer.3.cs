internal interface IStringTransformer
{
    string Encode(string text);
    string Decode(string text, bool strict, bool trim);
    char Encode(char character);
    char Decode(char character);
    /// <summary>
    /// The buffer is passed by ref, so the caller's own variable is updated.
    /// </summary>
    void Append(char character, ref CharBuffer buffer);
}
