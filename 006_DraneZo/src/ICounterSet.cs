/// <summary>
/// Counter contract that resets, increments by an amount and returns an int, and reads or sets the
/// count, current value, limit and offset. It also exposes a label.
/// </summary>
internal interface ICounterSet {
    void Reset();
    int Increment(int amount);
    int GetCount();
    int GetCurrent();
    void SetCount(int count);
    void ClearCount();
    void SetLimit(int limit);
    void SetOffset(int offset);
    int GetOffset();
    string GetLabel();
}
