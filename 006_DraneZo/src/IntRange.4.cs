/// <summary>
/// Holds the mutable integer Start and End fields of a range.
/// </summary>
internal sealed class IntRange
{
    public int Start;

    public int End;
}
