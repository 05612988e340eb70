/*
 * Pairs a brush with a stroke width, reads both from an XML element, and supports visiting,
 * cloning and normalizing. GetFill loads the segment and resolves the brush before returning it.
 * Clone calls CopyFillFrom only when deep is set, and then calls CopyFrom, which assigns the
 * source's fill reference and width. Normalize runs on the brush before the base.
 */
using System.Drawing;
using System.Xml;

internal sealed partial class BrushSegment : ICopyable
{
	internal BrushSegment(ParameterBox parameters, BrushBase brush, float width)
		: base(parameters)
	{
		fill = AttachBrush(brush);
		this.width = width;
	}

	/// <summary>
	/// With no parameter box, this constructor builds its own SolidColorBrush from the colour
	/// instead of attaching one.
	/// </summary>
	internal BrushSegment(Color color, float width)
		: base(null)
	{
		fill = new SolidColorBrush(color);
		this.width = width;
	}

	internal sealed override void ReadXml(XmlElement element)
	{
		fill = BrushBase.Parse(Parameters, FillRuleParser.ReadString(element, StringTable.Get(408884910), true));
		width = FillRuleParser.ReadFloat(element, StringTable.Get(408548312), 0f, true);
	}

	internal sealed override void Accept(IGeometryVisitor visitor)
	{
		visitor.VisitBrushSegment(this);
	}

	public BrushBase GetFill()
	{
		EnsureLoaded();
		fill.EnsureResolved();
		return fill;
	}

	public float GetWidth()
	{
		return width;
	}

	public BrushSegment CloneTyped()
	{
		return (BrushSegment)CreateCopy(true, Parameters);
	}

	internal sealed override ICopyable Clone(bool deep, ParameterBox parameters)
	{
		EnsureLoaded();
		BrushSegment segment = new BrushSegment(parameters);
		if (deep)
		{
			segment.CopyFillFrom(this);
		}
		segment.CopyFrom(this);
		return segment;
	}

	internal sealed override void CopyFrom(ICopyable source)
	{
		BrushSegment other = (BrushSegment)source;
		fill = other.fill;
		width = other.width;
	}

	internal sealed override void CopyFillFrom(ICopyable source)
	{
		BrushSegment other = (BrushSegment)source;
		// A fill that is a NamedTypeNode goes back through AttachBrush rather than being copied.
		// Any other fill gets its own copy through CreateCopy.
		if (other.fill is NamedTypeNode)
		{
			fill = AttachBrush(other.fill);
		}
		else
		{
			fill = other.fill.CreateCopy();
		}
	}

	internal sealed override void Normalize()
	{
		fill.Normalize();
		base.Normalize();
	}
}
