/// <summary>
/// Holds a triple of color channel values (red, green , blue).
/// </summary>
internal sealed class ChannelTriple
{
    /// <summary>
    /// Set only in the constructor, so an instance never changes once built.
    /// </summary>
    private readonly float first;
    private readonly float second;
    private readonly float third;

    internal ChannelTriple(float r, float g, float b)
    {
        first = r;
        second = g;
        third = b;
    }

    internal float GetFirst()
    {
        return first;
    }

    internal float GetSecond()
    {
        return second;
    }

    internal float GetThird()
    {
        return third;
    }
}
