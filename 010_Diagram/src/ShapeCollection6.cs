/*
 * A collection of ShapeContext items tied to a document context. ApplyToItems walks them in list
 * order and passes each item's position to its ApplyTo.
 */
using Aspose.Diagram;

internal sealed class ShapeCollection6 : Aspose.Diagram.Collection<ShapeContext>
{
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private DocumentContext context;
	
	public ShapeCollection6(DocumentContext context)
	{
		this.context = context;
	}
	
	public void RemoveItem(ShapeContext item)
	{
		this.InnerList.Remove(item);
	}
	
	public void ApplyToItems(ContentVisitor visitor)
	{
		for (int i = 0; i < this.InnerList.Count; i++)
		{
			this[i].ApplyTo(visitor, i);
		}
	}
}
