/// <summary>
/// Record base that stores an integer index given at construction, alongside the long value passed
/// to the base.
/// </summary>
internal abstract class IndexedItem2 : RecordBase2
{
    protected int index;

    internal abstract string GetDisplayName();

    internal IndexedItem2(long value, int form) : base(value)
    {
        this.index = form;
    }

    public int GetIndex()
    {
        return index;
    }
}
