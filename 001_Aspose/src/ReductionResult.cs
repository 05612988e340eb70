/// <summary>
/// Immutable pair of BitPackerBase values fixed at construction. GetFirst and ReadFirst return the
/// same field, and so do GetSecond and ReadSecond.
/// </summary>
internal sealed class ReductionResult
{
    private readonly BitPackerBase first;

    private readonly BitPackerBase second;

    public ReductionResult(BitPackerBase first, BitPackerBase second)
    {
        this.first = first;
        this.second = second;
    }

    internal BitPackerBase GetFirst()
    {
        return first;
    }

    internal BitPackerBase GetSecond()
    {
        return second;
    }

    internal BitPackerBase ReadFirst()
    {
        return first;
    }

    internal BitPackerBase ReadSecond()
    {
        return second;
    }
}
