/// <summary>
/// Mutable holder for three independent byte values, each read and written only through its own get
/// and set pair, with no checks on the values stored.
/// </summary>
internal sealed class ByteTriplet
{
    private byte first;
    private byte second;
    private byte third;

    internal byte GetFirst()
    {
        return first;
    }

    internal void SetFirst(byte value)
    {
        first = value;
    }

    internal byte GetSecond()
    {
        return second;
    }

    internal void SetSecond(byte value)
    {
        second = value;
    }

    internal byte GetThird()
    {
        return third;
    }

    internal void SetThird(byte value)
    {
        third = value;
    }
}
