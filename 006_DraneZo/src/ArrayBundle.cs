/// <summary>
/// Holds a range bounded by two indices, together with its positions.
/// </summary>
internal sealed class ArrayBundle
{
    private int first;
    private GridPosition[] positions;
    private int last;

    public ArrayBundle(int first, GridPosition[] positions, int last)
    {
        this.first = first;
        this.positions = positions;
        this.last = last;
    }
}
