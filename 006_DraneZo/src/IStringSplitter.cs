/// <summary>
/// Exposes the source text, the separator chars and the split result, and maps single characters.
/// </summary>
internal interface IStringSplitter
{
    string GetText();

    char GetChar(char value);

    string[] Split();

    char[] GetSeparators();
}
