/// <summary>
/// Immutable pair of two CssValue entries. HasEmptyValue is true as soon as either side equals
/// CssValue.Initial, so one unset side marks the whole pair.
/// </summary>
internal struct DirectionPair
{
    private readonly CssValue first, second;
    public DirectionPair(CssValue first, CssValue second)
    {
        this.first = first;
        this.second = second;
    }

    internal CssValue GetFirst()
    {
        return this.first;
    }
    internal CssValue GetSecond()
    {
        return this.second;
    }

    internal bool HasEmptyValue()
    {
        return this.GetFirst() == CssValue.Initial || this.GetSecond() == CssValue.Initial;
    }
}
