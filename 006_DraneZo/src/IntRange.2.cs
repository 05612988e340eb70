/// <summary>
/// Pair of integer fields that mark a start and an end.
/// </summary>
internal struct IntRange
{
    public int Start;
    public int End;
}
