/// <summary>
/// Holds a capacity fixed at construction on a base always built with 5 and 5.
/// </summary>
internal sealed class GridCell2 : Pair6
{
    private int capacity;
    public GridCell2(int a) : base(5, 5)
    {
        capacity = a;
    }
    public int GetCapacity()
    {
        return capacity;
    }
}
