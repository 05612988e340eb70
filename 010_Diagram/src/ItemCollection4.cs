/*
 * Collection of ShapeView items that can also drop a given item straight from its inner list.
 */
using Aspose.Diagram;

internal sealed class ItemCollection4 : Collection<ShapeView>
{
    internal ItemCollection4()
    {
    }

    internal void RemoveItem(ShapeView item)
    {
        this.InnerList.Remove(item);
    }
}
