/// <summary>
/// Keeps a ReaderOptions value, passes 2 and 3 to the Pair6 base, and returns the value from
/// GetTarget.
/// </summary>
internal sealed class ResultHolder : Pair6
{
    private ReaderOptions options;

    public ResultHolder(ReaderOptions tiles)
        : base(2, 3)
    {
        options = tiles;
    }

    public ReaderOptions GetTarget()
    {
        return options;
    }
}
