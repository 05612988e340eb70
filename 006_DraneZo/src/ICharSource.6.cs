/// <summary>
/// Character source with an end test, offset-based char lookup and count-based skip.
/// </summary>
internal interface ICharSource
{
    bool IsEnd();
    char GetChar(int offset);
    void Skip(int count);
}
