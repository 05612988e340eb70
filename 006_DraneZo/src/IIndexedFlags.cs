/// <summary>
/// Adds an int index and a locked flag, each with a getter and a setter, to ITimeSpanHolder.
/// </summary>
internal interface IIndexedFlags : ITimeSpanHolder
{
    int GetIndex();
    void SetIndex(int index);
    bool IsLocked();
    void SetLocked(bool locked);
}
