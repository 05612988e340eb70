/// @cond
internal sealed class IntRange6 : Pair6
{
    private int start;
    private int end;

    /// <summary>
    /// The page goes to start and the index goes to end, while the base always receives 1 and 18.
    /// </summary>
    public IntRange6(int page, int index) : base(1, 18)
    {
        start = page;
        end = index;
    }

    public int GetEnd()
    {
        return end;
    }

    public int GetStart()
    {
        return start;
    }
}
/// @endcond
