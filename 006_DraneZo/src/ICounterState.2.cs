/// <summary>
/// Contract for a mutable int counter with value, limit, increment, step, index and label members;
/// Advance takes an int and returns an int, and ResetValue and Clear are separate operations.
/// </summary>
internal interface ICounterState
{
    void Clear();

    int Advance(int p0);

    int GetValue();

    int GetLimit();

    void SetValue(int p0);

    void ResetValue();

    void SetIncrement(int p0);

    void SetStep(int p0);

    int GetIndex();

    string GetLabel();
}
