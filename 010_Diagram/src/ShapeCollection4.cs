/*
 * Shape collection tied to one Diagram; both lookup methods scan the list linearly and return the
 * first shape with the given ID, or append a new one carrying that ID and the diagram.
 */
using Aspose.Diagram;

internal sealed class ShapeCollection4 : Aspose.Diagram.Collection<Shape>
{
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private Diagram diagram;
	public ShapeCollection4(Diagram owner)
	{
			diagram = owner;
	}
	public Shape FindOrAddShape(int id)
	{
			Shape result = null;
			foreach (Shape shape in InnerList)
			{
				if (shape.ID == id)
				{
					result = shape;
					break;
				}
			}
			if (result == null)
			{
				// Differs from FindOrAddNewShape only in creating the shape with new Shape(true)
				// instead of new Shape().
				result = new Shape(true);
				result.Diagram = diagram;
				result.ID = id;
				InnerList.Add(result);
			}
			return result;
	}
	public Shape FindOrAddNewShape(int id)
	{
			Shape result = null;
			foreach (Shape shape in InnerList)
			{
				if (shape.ID == id)
				{
					result = shape;
					break;
				}
			}
			if (result == null)
			{
				result = new Shape();
				result.Diagram = diagram;
				result.ID = id;
				InnerList.Add(result);
			}
			return result;
	}
}
