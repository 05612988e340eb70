/// <summary>
/// Holds one integer index, readable through GetIndex, on a Pair6 base built with 0 and 1.
/// </summary>
internal sealed class IndexShape : Pair6
{
    public IndexShape(int index)
        : base(0, 1)
    {
        this.index = index;
    }

    public int GetIndex()
    {
        return index;
    }

    private int index;
}
