/// <summary>
/// A mutable class holding two unsigned 16-bit values, set in the constructor and changed through
/// internal setters.
/// </summary>
internal sealed class UShortPair
{
    private ushort first;
    private ushort second;

    public UShortPair(ushort first, ushort second)
    {
        SetFirst(first);
        SetSecond(second);
    }

    internal ushort GetFirst() => first;
    internal void SetFirst(ushort value) => first = value;

    internal ushort GetSecond() => second;
    internal void SetSecond(ushort value) => second = value;
}
