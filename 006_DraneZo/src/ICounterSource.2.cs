/// <summary>
/// Counter whose start and increment can be set, with a value for each index and formatting by
/// style.
/// </summary>
internal interface ICounterSource : ICounterState
{
    int GetStart();

    void SetStart(int start);

    int GetIncrement();

    void SetIncrement(int increment);

    int GetValue(int index);

    string Format(int value, int style);
}
