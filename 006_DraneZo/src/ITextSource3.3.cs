/// <summary>
/// Gives random access to characters by index, and Substring yields another ITextSource3.
/// </summary>
internal interface ITextSource3
{
    int GetLength();

    char GetCharAt(int index);

    ITextSource3 Substring(int start, int length);
}
