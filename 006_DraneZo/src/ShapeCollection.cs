/// <summary>
/// Visitable owner of polylines and an index list within a bounding rectangle; the getters hand out
/// the live lists, and Dispose disposes every polyline and drops both lists.
/// </summary>
internal sealed class ShapeCollection : IVisitorSink, System.IDisposable
{
	private System.Drawing.RectangleF bounds;

	private System.Collections.Generic.List<Polyline> shapes = new System.Collections.Generic.List<Polyline>();

	private System.Collections.Generic.List<int> indices = new System.Collections.Generic.List<int>();

	internal ShapeCollection(System.Drawing.RectangleF bounds)
	{
		SetBounds(bounds);
	}

	public System.Collections.Generic.List<int> GetIndices()
	{
		return indices;
	}

	public System.Collections.Generic.List<Polyline> GetShapes()
	{
		return shapes;
	}

	public System.Drawing.RectangleF GetBounds()
	{
		return bounds;
	}

	public void SetBounds(System.Drawing.RectangleF value)
	{
		bounds = value;
	}

	public void Accept(IElementVisitor3 visitor)
	{
		visitor.Visit(this);
	}

	public void Dispose()
	{
		// A second Dispose returns here because shapes is already null; after disposal the list
		// getters return null.
		if (shapes == null)
		{
			return;
		}
		indices.Clear();
		indices = null;
		foreach (Polyline item in shapes)
		{
			((System.IDisposable)item).Dispose();
		}
		shapes.Clear();
		shapes = null;
	}
}
