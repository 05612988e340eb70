/// <summary>
/// An item placed on a page at an offset. The parameterless Draw passes the stored page and offset
/// to the subclass's Draw.
/// </summary>
internal abstract class PlacedItem : System.IComparable<PlacedItem>
{
    private DraneZo.Page page;
    private double offset;
    internal PageContent owner;
    internal abstract DraneZo.Rectangle GetBounds();
    protected abstract void Draw(DraneZo.Page targetPage, double targetOffset);
    internal PlacedItem(PageContent a)
    {
        owner = a;
    }
    internal PageContent GetOwner()
    {
        return owner;
    }
    public DraneZo.Page GetPage()
    {
        return page;
    }
    public void SetPage(DraneZo.Page a)
    {
        page = a;
    }
    public double GetOffset()
    {
        return offset;
    }
    public void SetOffset(double a)
    {
        offset = a;
    }
    public void Draw()
    {
        Draw(page, offset);
    }
    /// <summary>
    /// Sorts by the lower-left y of the bounds in descending order: an item with LLY 500 comes
    /// before one with 200, and equal values compare as 0.
    /// </summary>
    public int CompareTo(PlacedItem a)
    {
        if (GetBounds().LLY > a.GetBounds().LLY)
        {
            return -1;
        }
        if (GetBounds().LLY < a.GetBounds().LLY)
        {
            return 1;
        }
        return 0;
    }
}
