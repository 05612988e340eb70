/// <summary>
/// A mutable pair of 16-bit unsigned values implementing wip, with a plain getter and setter for
/// each value and no checks beyond the 0 to 65535 range of ushort.
/// </summary>
internal sealed class UshortPair : wip
{
    private ushort first;

    private ushort second;

    public UshortPair(ushort first, ushort second)
    {
        SetFirst(first);
        SetSecond(second);
    }

    public ushort GetFirst()
    {
        return first;
    }

    public void SetFirst(ushort value)
    {
        first = value;
    }

    public ushort GetSecond()
    {
        return second;
    }

    public void SetSecond(ushort value)
    {
        second = value;
    }
}
