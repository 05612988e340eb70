/*
 * Keeps ShapeBase items in the base InnerList.
 */
using Aspose.Diagram;

internal sealed class ItemCollection: Collection<ShapeBase>
{
	public ItemCollection()
    {
    }

    public int AddAndGetIndex(ShapeBase item)
    {
        InnerList.Add(item);
        // After Add the new item is last, so the first item added gets index 0.
        int index = InnerList.Count - 1;
        return index;
    }

    public void RemoveItem(ShapeBase item)
    {
        InnerList.Remove(item);
    }
}
