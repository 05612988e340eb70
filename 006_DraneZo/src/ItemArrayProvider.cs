/// <summary>
/// Holds the ResourceReference2 array given to the constructor and returns that same reference from
/// GetItems.
/// </summary>
internal sealed class ItemArrayProvider : nsb
{
    private ResourceReference2[] items;

    public ItemArrayProvider(
        ResourceReference2[] targetCells)
    {
        items = targetCells;
    }

    public ResourceReference2[] GetItems()
    {
        return items;
    }
}
