/// <summary>
/// Reads a character at an offset, skips a count of characters and reports end of input.
/// </summary>
internal interface ICharReader
{
    bool IsAtEnd();
    char GetCharAt(int offset);
    void Skip(int count);
}
