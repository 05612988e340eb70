/// <summary>
/// Extends a counter with a current value, a second count, indexed reads and ranges of text.
/// </summary>
internal interface IRangeCounter : ICounter2
{
    int GetCurrent();
    void SetCurrent(int value);
    int GetCount2();
    void SetCount2(int value);
    int GetAt(int index);
    string GetRange(int start, int length);
}
