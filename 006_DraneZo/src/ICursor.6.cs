/// <summary>
/// Position holder whose index and offset can each be read and set.
/// </summary>
internal interface ICursor
{
    int GetIndex();
    void SetIndex(int index);
    int GetOffset();
    void SetOffset(int offset);
}
