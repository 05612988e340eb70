/// <summary>
/// Ties an owner to a start index and an end index.
/// </summary>
internal sealed class Segment3
{
    public aajf Owner;

    public int StartIndex;

    public int EndIndex;
}
