/// <summary>
/// Two Generics Template class
/// </summary>
sealed class Pair3<T1, T2>
{
    /// <summary>
    /// Both members are readonly, so a pair cannot change after construction.
    /// </summary>
    public readonly T1 First;
    public readonly T2 Second;
    public Pair3(T1 item1, T2 item2)
    {
        First = item1;
        Second = item2;
    }

}
