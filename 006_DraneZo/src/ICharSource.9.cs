/// <summary>
/// Sequential character reader that also exposes the current index, a total count and an offset.
/// </summary>
internal interface ICharSource
{
    char ReadChar();
    int GetIndex();
    int GetCount();
    int GetOffset();
}
