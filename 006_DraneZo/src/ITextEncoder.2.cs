/// <summary>
/// Encodes or transforms strings and single characters, and emits a character into a delimiter set
/// that is passed by reference.
/// </summary>
internal interface ITextEncoder
{
    string Encode(string text);
    string Transform(string text, bool first, bool second);
    char Encode(char value);
    char Transform(char value);
    void Emit(char value, ref DelimiterSet delimiters);
}
