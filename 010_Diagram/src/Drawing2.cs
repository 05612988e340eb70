/*
 * Stores a transform matrix, shape geometry, hyperlink, shape, indexed item and lock flag through
 * paired getter and setter methods, and takes part in visitor traversal.
 */
using Aspose.Diagram;

internal sealed class Drawing2 : ShapeCollection3, IDocumentSource
{
	private IndexedItem geometry;
	private TransformMatrix fill;
	private ShapeGeometry line;
	private ShapeHyperlink text;
	private Shape drawing;
	private bool isLocked;

	/// <summary>
	/// Visit runs before base.Apply and Leave after it, so the visitor sees this node enclosing
	/// whatever the base class traverses.
	/// </summary>
	public override void Apply(NodeVisitor e)
	{
		e.Visit(this);
		base.Apply(e);
		e.Leave(this);
	}

	public TransformMatrix GetDocument()
	{
		return fill;
	}

	public void Fill(TransformMatrix e)
	{
		fill = e;
	}

	public ShapeGeometry GetFormat()
	{
		return line;
	}

	public void Line(ShapeGeometry e)
	{
		line = e;
	}

	public ShapeHyperlink Text()
	{
		return text;
	}

	public void Text(ShapeHyperlink e)
	{
		text = e;
	}

	/// <summary>
	/// MemberwiseClone makes a shallow copy, so the clone shares the same field objects as this
	/// instance.
	/// </summary>
	public Drawing2 Clone()
	{
		return MemberwiseClone() as Drawing2;
	}

	public bool IsLocked()
	{
		return isLocked;
	}

	public void IsLocked(bool e)
	{
		isLocked = e;
	}

	public Shape Drawing()
	{
		return drawing;
	}

	public void Drawing(Shape e)
	{
		drawing = e;
	}

	public IndexedItem Geometry()
	{
		return geometry;
	}

	public void Geometry(IndexedItem e)
	{
		geometry = e;
	}
}
