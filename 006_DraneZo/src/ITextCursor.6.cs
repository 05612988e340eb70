/// <summary>
/// Extends ICursor with start and end getters and setters, an int Peek, and GetText taking two
/// ints.
/// </summary>
internal interface ITextCursor : ICursor
{
    int GetStart();
    void SetStart(int p0);
    int GetEnd();
    void SetEnd(int p0);
    int Peek(int p0);
    string GetText(int p0, int p1);
}
