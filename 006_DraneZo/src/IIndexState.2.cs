/// <summary>
/// Index state with a minimum and maximum, single-step increment and decrement, text prefix and
/// append, and a reset.
/// </summary>
internal interface IIndexState
{
    int GetMinimum();

    int GetMaximum();

    void Increment();

    void Decrement();

    void Prefix(string text);

    void Append(string text);

    void Append(char value);

    void Reset();
}
