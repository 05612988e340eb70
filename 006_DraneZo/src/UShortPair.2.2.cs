/// <summary>
/// Mutable pair of 16-bit unsigned values, set together by the constructor and readable or
/// replaceable one at a time through internal getters and setters.
/// </summary>
internal sealed class UShortPair
{
    private ushort first;
    private ushort second;

    public UShortPair(ushort first, ushort second)
    {
        this.SetFirst(first);
        this.SetSecond(second);
    }

    internal ushort GetFirst()
    {
        return this.first;
    }

    internal void SetFirst(ushort value)
    {
        this.first = value;
    }

    internal ushort GetSecond()
    {
        return this.second;
    }

    internal void SetSecond(ushort value)
    {
        this.second = value;
    }
}
