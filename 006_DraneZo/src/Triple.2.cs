/// <summary>
/// Groups three values of separately chosen types in readonly fields set once at construction.
/// </summary>
internal sealed class Triple<T0, T1, T2>
{
    public readonly T0 First;
    public readonly T1 Second;
    public readonly T2 Third;

    public Triple(T0 first, T1 second, T2 third)
    {
        First = first;
        Second = second;
        Third = third;
    }
}
