using Aspose.Diagram;

internal sealed class ItemCollection2 : Collection<ItemInfo>
{
    public ItemCollection2()
    {
    }


    /// <summary>
    /// Removes an element.
    /// </summary>
    /// <param name="value">An ItemInfo object.</param>
    public void RemoveItem(ItemInfo value)
    {
        // Removing an item that is not present does nothing.
        this.InnerList.Remove(value);
    }
}
