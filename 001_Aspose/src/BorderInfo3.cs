/// <summary>
/// Plain holder for one border entry's index, style, colour name, weight, count and visibility
/// flag; weight starts at 1.
/// </summary>
internal sealed class BorderInfo3
{
    internal int index;

    internal ColumnStyle style;

    internal string colorName;

    internal int weight;

    internal int count;

    internal bool visible;

    internal BorderInfo3()
    {
        weight = 1;
    }

    internal bool MatchesOther(BorderInfo3 other)
    {
        _ = other.index;
        return false;
    }
}
