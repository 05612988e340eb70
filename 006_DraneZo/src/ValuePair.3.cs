/// <summary>
/// A pair of typed values set once by the constructor through private setters; only the getters are
/// public, so the pair cannot be changed from outside.
/// </summary>
internal class ValuePair<T0, T1>
{
    private T0 first;
    private T1 second;

    public ValuePair(T0 first, T1 second)
    {
        SetFirst(first);
        SetSecond(second);
    }

    public T0 GetFirst()
    {
        return first;
    }

    private void SetFirst(T0 value)
    {
        first = value;
    }

    public T1 GetSecond()
    {
        return second;
    }

    private void SetSecond(T1 value)
    {
        second = value;
    }
}
