/// <summary>
/// Declares a forward character cursor that advances with MoveNext, reads a char at an offset and
/// skips a count of characters.
/// </summary>
internal interface ICharCursor
{
    bool MoveNext();
    char GetChar(int offset);
    void Skip(int count);
}
