/*
 * Holds a shape's position, size, thickness, closed flag and edge direction as a path result tied
 * to a page context. Its serialization method writes these values as one formatted text record,
 * optionally relative to a running origin. Cloning builds a blank instance on the new context,
 * then copies every own field and the base state into it.
 */
using System.Drawing;

internal sealed class ShapeElement : PathResult
{
	private PointF position;

	private SizeF size;

	private float thickness;

	private bool closed;

	private EdgeMode direction;

	/// <summary>
	/// saveState defaults to true and is passed to the base constructor. The single-argument
	/// constructor always passes true and leaves the other fields at their defaults.
	/// </summary>
	internal ShapeElement(PageContext context, PointF position, SizeF size, float thickness, bool closed, EdgeMode direction, bool saveState = true)
		: base(context, saveState)
	{
		this.thickness = 0f;
		this.position = position;
		this.size = size;
		this.thickness = thickness;
		this.closed = closed;
		this.direction = direction;
	}

	internal ShapeElement(PageContext context)
		: base(context, true)
	{
		thickness = 0f;
	}

	internal override void Accept(ShapeVisitor visitor)
	{
		visitor.__n59fb495bdcb9882a03d8ca45(this);
	}

	public PointF GetPosition()
	{
		return position;
	}

	public void SetPosition(PointF value)
	{
		position = value;
	}

	public SizeF GetSize()
	{
		return size;
	}

	public void SetSize(SizeF value)
	{
		size = value;
	}

	public float GetThickness()
	{
		return thickness;
	}

	public void SetThickness(float value)
	{
		thickness = value;
	}

	public bool IsClosed()
	{
		return closed;
	}

	public void SetClosed(bool value)
	{
		closed = value;
	}

	public EdgeMode GetDirection()
	{
		return direction;
	}

	public void SetDirection(EdgeMode value)
	{
		direction = value;
	}

	/// <summary>
	/// Builds the record in the order width, height, thickness, closed flag, direction flag, x, y.
	/// Separators and the two boolean tokens come from StringTable, and the direction token is the
	/// true one only for Clockwise.
	/// </summary>
	internal override string __n93ad2d0d6847e4459b08ecff(string prefix, ref PointF origin)
	{
		string text = prefix;
		SizeF sizeF = GetSize();
		text = string.Concat(text, Formatter.fswu(sizeF.Width));
		text = string.Concat(text, StringTable.foup(619636382));
		sizeF = GetSize();
		text = string.Concat(text, Formatter.fswu(sizeF.Height));
		text = string.Concat(text, StringTable.foup(619640947));
		text = string.Concat(text, Formatter.fswu(GetThickness()));
		text = string.Concat(text, StringTable.foup(619640947));
		text = string.Concat(text, IsClosed() ? StringTable.foup(619620970) : StringTable.foup(619642612));
		text = string.Concat(text, StringTable.foup(619640947));
		text = string.Concat(text, (GetDirection() == EdgeMode.Clockwise) ? StringTable.foup(619620970) : StringTable.foup(619642612));
		text = string.Concat(text, StringTable.foup(619640947));
		PointF pointF = GetPosition();
		// When bbmz() is true, the position is written relative to origin: position (10,20) with
		// origin (4,5) gives 6 and 15. Otherwise the absolute coordinates are written.
		text = string.Concat(text, Formatter.fswu(pointF.X - (bbmz() ? origin.X : 0f)));
		text = string.Concat(text, StringTable.foup(619636382));
		pointF = GetPosition();
		text = string.Concat(text, Formatter.fswu(pointF.Y - (bbmz() ? origin.Y : 0f)));
		// Origin is advanced to this shape's absolute position, so a later call using the same
		// origin is measured from here.
		origin = GetPosition();
		return text;
	}

	public ShapeElement CreateCopy()
	{
		// Delegates to the base copy routine with true and emmu, and casts the result back to
		// ShapeElement.
		return (ShapeElement)__n8a01598f886420f771a285e5(true, emmu);
	}

	internal override AnchorBase Clone(bool recursive, PageContext context)
	{
		emne();
		ShapeElement obj = new ShapeElement(context);
		obj.CopyFrom(this);
		return obj;
	}

	/// <summary>
	/// Own fields are copied before the base state. A source that is not a ShapeElement throws
	/// InvalidCastException.
	/// </summary>
	internal override void CopyFrom(AnchorBase source)
	{
		ShapeElement obj = (ShapeElement)source;
		position = obj.position;
		size = obj.size;
		thickness = obj.thickness;
		closed = obj.closed;
		direction = obj.direction;
		base.CopyFrom(obj);
	}
}
