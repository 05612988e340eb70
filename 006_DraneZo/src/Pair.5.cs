/// <summary>
/// Holds two values of independent types; both readonly fields are fixed once the constructor sets
/// them.
/// </summary>
internal sealed class Pair<T0, T1>
{
    public readonly T0 First;
    public readonly T1 Second;

    public Pair(T0 first, T1 second)
    {
        First = first;
        Second = second;
    }
}
