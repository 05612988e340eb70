/// <summary>
/// Stores an integer index on a NameBase3 base built with 5 and 9.
/// </summary>
internal sealed class IndexedItem3 : NameBase3
{
    private int index;

    public IndexedItem3(int index)
        : base(5, 9)
    {
        this.index = index;
    }

    public int GetIndex()
    {
        return index;
    }
}
