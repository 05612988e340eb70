/*
 * Holds the font name attribute of an operator. It keeps the FontName attribute passed to
 * VisitNode, writes it before tag 82, and when applied selects a font by that name on the
 * context's font handler.
 */
using Aspose.Pcl.Creader.Attr;

internal sealed class FontNameAttribute : AttributeValue2
{
	private Attribute3 fontName;

	public override void ApplyEntry(RenderContext2 context)
	{
		// Without a captured FontName attribute, applying leaves the current font unchanged.
		if (fontName != null)
		{
			string text = AttributeValue2.GetStringValue(fontName);
			((FontLookup)(object)context.GetFontHandler()).SelectFont(text);
		}
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override string GetName()
	{
		return AttributeValue2.ToHexString(82);
	}

	public override void Write(Emitter4 emitter)
	{
		AttributeValue2.WriteAttribute(fontName, emitter);
		emitter.WriteTag(82);
	}

	protected internal override void VisitNode(Attribute3 attribute)
	{
		if (attribute.GetAttrName() == AttrName.FontName)
		{
			fontName = attribute;
		}
	}

	public Attribute3 GetFontName()
	{
		return fontName;
	}

	public void SetFontName(Attribute3 value)
	{
		fontName = value;
	}
}
