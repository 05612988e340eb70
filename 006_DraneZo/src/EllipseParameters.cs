/// <summary>
/// Collects a bounding-box attribute and an ellipse-dimension attribute, draws an ellipse from them
/// and serializes them. ApplyAttribute sorts each incoming attribute into one of the two fields by
/// its link. Accept draws only once both fields are set, and Write emits both attributes followed
/// by the byte 162. GetKey reports that same byte as hex.
/// </summary>
internal sealed class EllipseParameters : GraphicsObjectBase
{
	private NodeBinding2 boundingBox;

	private NodeBinding2 ellipseDimension;

	public override void Accept(IGraphicsContext3 context)
	{
		if (this.boundingBox != null && this.ellipseDimension != null)
		{
			System.Drawing.RectangleF rectangle = GraphicsObjectBase.ClampRectangle(GraphicsObjectBase.GetRectValues(this.boundingBox), context.GetGraphics());
			// Only elements 0 and 1 are read, so the dimension must supply at least two values.
			float[] array = GraphicsObjectBase.GetPointValues(this.ellipseDimension);
			((IGraphicsCanvas)context.GetGraphics()).DrawEllipse(rectangle, array[0], array[1], false);
		}
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override string GetKey()
	{
		return GraphicsObjectBase.ToHexString(162);
	}

	public override void Write(CompactBinaryWriter writer)
	{
		// Attributes are written before the closing byte; a null field is passed to WriteAttribute
		// as it stands.
		GraphicsObjectBase.WriteAttribute(this.boundingBox, writer);
		GraphicsObjectBase.WriteAttribute(this.ellipseDimension, writer);
		writer.WriteByte(162);
	}

	protected internal override void ApplyAttribute(NodeBinding2 attribute)
	{
		// A repeated link replaces the earlier attribute. Attributes with any other link are
		// ignored.
		if (attribute.GetLink() == PclParameter.BoundingBox)
		{
			this.boundingBox = attribute;
			return;
		}
		if (attribute.GetLink() == PclParameter.EllipseDimension)
		{
			this.ellipseDimension = attribute;
		}
	}

	public NodeBinding2 GetBoundingBox()
	{
		return this.boundingBox;
	}

	public void SetBoundingBox(NodeBinding2 value)
	{
		this.boundingBox = value;
	}

	public NodeBinding2 GetEllipseDimension()
	{
		return this.ellipseDimension;
	}

	public void SetEllipseDimension(NodeBinding2 value)
	{
		this.ellipseDimension = value;
	}
}
