/// <summary>
/// Extent holding a start, a count and an int array of values.
/// </summary>
internal sealed class IntRun : Extent
{
    public int Count;
    public int Start;
    public int[] Values;
}
