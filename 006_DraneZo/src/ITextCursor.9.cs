/// <summary>
/// Cursor contract with Advance, HasNext, IsAtEnd and a GetCurrent that returns a gpv.
/// </summary>
internal interface ITextCursor
{
    void Advance();
    bool HasNext();
    bool IsAtEnd();
    gpv GetCurrent();
}
