/*
 * Holds a fill as a brush plus a float kept in opacity. The fill is built from a colour, an
 * imported FillSpec or XML attributes. Clone produces an element for a DocumentContext through the
 * virtual Clone, CopyBrush and CopyFrom steps, and GetBrush validates and resolves the brush
 * before handing it out.
 */
using System.Xml;

internal sealed partial class FillElement : ElementBase
{
	private FillSpec brush;

	private float opacity = 0f;

	public FillSpec GetBrush()
	{
		EnsureValid();
		brush.Resolve();
		return brush;
	}

	public float GetOpacity()
	{
		return opacity;
	}

	public FillElement Clone()
	{
		return (FillElement)CreateCopy(true, Container);
	}

	internal override ElementBase Clone(bool isCopyContent, DocumentContext newContainer)
	{
		EnsureValid();
		FillElement copy = new FillElement(newContainer);
		if (isCopyContent)
		{
			copy.CopyBrush(this);
		}
		copy.CopyFrom(this);
		return copy;
	}

	internal override void CopyFrom(ElementBase source)
	{
		FillElement fill = (FillElement)source;
		brush = fill.brush;
		opacity = fill.opacity;
	}

	/// <summary>
	/// Deferred brushes are duplicated with their own CreateCopy. Every other brush goes through
	/// ImportBrush, the same path the FillSpec constructor uses.
	/// </summary>
	internal override void CopyBrush(ElementBase source)
	{
		FillElement fill = (FillElement)source;
		if (fill.brush is DeferredBrush)
		{
			brush = fill.brush.CreateCopy();
		}
		else
		{
			brush = ImportBrush(fill.brush);
		}
	}

	internal FillElement(DocumentContext newContainer, FillSpec p, float width)
		: base(newContainer)
	{
		brush = ImportBrush(p);
		opacity = width;
	}

	internal override void Accept(NodeVisitor visitor)
	{
		visitor.VisitFill(this);
	}

	/// <summary>
	/// The base gets a null container, and the brush is a SolidBrush made from the colour.
	/// </summary>
	internal FillElement(System.Drawing.Color color, float width)
		: base((DocumentContext)null)
	{
		brush = new SolidBrush(color);
		opacity = width;
	}

	internal FillElement(DocumentContext newContainer)
		: base(newContainer)
	{
	}

	internal FillElement(XmlElement el, DocumentContext newContainer)
		: base(newContainer)
	{
		LoadFromXml(el);
	}

	/// <summary>
	/// The brush is flushed before the base element.
	/// </summary>
	internal override void Flush()
	{
		brush.Flush();
		base.Flush();
	}

	internal override void LoadFromXml(XmlElement el)
	{
		brush = FillSpec.Parse(Container, XmlAttributes.GetString(el, StringTable.Get(63674228), true));
		opacity = XmlAttributes.GetFloat(el, StringTable.Get(63771764), 0f, true);
	}
}
