/// <summary>
/// Mutable value type holding a pair of integers, Start and End.
/// </summary>
internal struct IndexRange
{
    public int Start;
    public int End;
}
