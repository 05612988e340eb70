/// <summary>
/// Immutable pair: the setters are private and only the constructor calls them.
/// </summary>
internal class ValuePair<T0, T1>
{
    private T0 first;

    private T1 second;

    public ValuePair(T0 firstValue, T1 secondValue)
    {
        this.SetFirst(firstValue);
        this.SetSecond(secondValue);
    }

    internal T0 GetFirst() => this.first;

    private void SetFirst(T0 value) => this.first = value;

    internal T1 GetSecond() => this.second;

    private void SetSecond(T1 value) => this.second = value;
}
