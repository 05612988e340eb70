/*
 * A ShapeProperties collection that can remove one item from its inner list.
 */
using Aspose.Diagram;

internal sealed class ChildCollection : Collection<ShapeProperties>
{
	public void RemoveItem(ShapeProperties item)
	{
		InnerList.Remove(item);
	}
}
