/// <summary>
/// Counter whose current value can be read, set, advanced or reset, with a limit, a step, a total,
/// a label and lookup by index.
/// </summary>
internal interface IIndexedCounter
{
    void Reset();
    int GetAt(int index);
    int GetNext();
    int GetCurrent();
    void SetCurrent(int value);
    void Advance();
    void SetLimit(int limit);
    void SetStep(int step);
    int GetTotal();
    string GetLabel();
}
