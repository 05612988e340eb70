/// <summary>
/// Mutable holder for three independent short values, each read and written only through its own
/// get and set pair, with no range checks.
/// </summary>
internal sealed class ShortTriplet
{
    private short first;
    private short second;
    private short third;

    internal short GetFirst()
    {
        return first;
    }

    internal void SetFirst(short value)
    {
        first = value;
    }

    internal short GetSecond()
    {
        return second;
    }

    internal void SetSecond(short value)
    {
        second = value;
    }

    internal short GetThird()
    {
        return third;
    }

    internal void SetThird(short value)
    {
        third = value;
    }
}
