/*
 * Pairs two values of one struct type; both are set once by the constructor.
 */
#pragma warning disable CS1587
internal sealed class StructPair<T> where T : struct
{
    public readonly T First;
    public readonly T Second;

    public StructPair(T first, T second)
    {
        First = first;
        Second = second;
    }
}
#pragma warning restore CS1587
