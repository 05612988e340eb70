/*
 * Holds a spacing, an offset and a language tag for text rendered by an owning TextContainer.
 * Initialize reads these values from an XML element while the owner brackets that element with
 * BeginElement and EndElement. Render delegates to the container. Clones and the copy constructor
 * carry the three values plus the attributes.
 */
using System;
using System.Xml;
internal sealed partial class TextWithLanguage : ElementBase
{
	internal TextWithLanguage(TextContainer container, ShapeParent parent, float offset, float spacing, string language = "en-US")
		: this(container, parent)
	{
		this.spacing = spacing;
		this.offset = offset;
		this.language = language;
	}

	internal TextWithLanguage(TextContainer container, ShapeParent parent, TextWithLanguage source)
		: this(container, parent)
	{
		CopyFrom(source);
		CopyAttributes(source, true);
	}

	internal TextWithLanguage(TextContainer container, ShapeParent parent)
		: base(parent, TextStyleFlags.Text)
	{
		spacing = 0f;
		offset = 0f;
		this.container = container;
	}

	internal override void Initialize(XmlElement element)
	{
		// The namespace prefix is registered with the attribute's value when it is present, and
		// otherwise with a fallback resource string.
		string value = element.Attributes[ResourceStrings.GetString(1536937236)]?.Value;
		container.GetOwnerDocument().GetNamespaceManager().AddNamespace(ResourceStrings.GetString(1536425079), (!string.IsNullOrEmpty(value)) ? value : ResourceStrings.GetString(1536994309));
		// Tracing is queried separately before and after the element is processed, and each time
		// it writes a timestamped log entry with the current item key.
		bool tracing = Owner.IsTracing();
		if (tracing)
		{
			XmlAttributeReader.WriteLog(DateTime.Now.ToString() + ResourceStrings.GetString(1536425083) + Owner.GetCurrentItem().Key.ToString() + ResourceStrings.GetString(1536425040));
		}
		Owner.BeginElement();
		Owner.RegisterElement(this, element);
		// Spacing and offset default to 0 when absent, and an empty language falls back to a
		// resource-string value.
		spacing = XmlAttributeReader.ReadFloat(element, ResourceStrings.GetString(1536943714), 0f, true);
		offset = XmlAttributeReader.ReadFloat(element, ResourceStrings.GetString(1536948546), 0f, true);
		language = XmlAttributeReader.ReadString(element, ResourceStrings.GetString(1536889357), true);
		language = ((!string.IsNullOrEmpty(language)) ? language : ResourceStrings.GetString(1536919737));
		base.Initialize(element);
		VisitChildren(new ElementOptions(true), element);
		Owner.EndElement();
		tracing = Owner.IsTracing();
		if (tracing)
		{
			XmlAttributeReader.WriteLog(DateTime.Now.ToString() + ResourceStrings.GetString(1536425125) + Owner.GetCurrentItem().Key.ToString() + ResourceStrings.GetString(1536425040));
		}
	}

	internal override void Accept(ShapeVisitor visitor)
	{
		// When BeginVisit returns false, neither the children nor EndVisit are visited.
		bool skip = !visitor.BeginVisit(this);
		if (skip)
		{
			return;
		}
		base.VisitChildren(visitor);
		visitor.EndVisit(this);
	}

	internal TextContainer GetContainer()
	{
		return container;
	}

	public float GetSpacing()
	{
		return spacing;
	}

	public void SetSpacing(float value)
	{
		spacing = value;
	}

	public float GetOffset()
	{
		return offset;
	}

	public void SetOffset(float value)
	{
		offset = value;
	}

	public string GetLanguage()
	{
		return language;
	}

	public void SetLanguage(string value)
	{
		language = value;
	}

	internal override void Render(VisitorArgs args)
	{
		container.Render(args);
	}

	public TextWithLanguage Clone()
	{
		return (TextWithLanguage)Clone(true, Owner, null, -1);
	}

	internal override ElementBase Clone(bool deep, ShapeParent parent, ElementBase target, int position)
	{
		CheckState();
		// The clone keeps this instance's container while taking the new parent. CopyFrom copies
		// only spacing, offset and language, and attributes are copied separately.
		TextWithLanguage textWithLanguage = new TextWithLanguage(container, parent);
		textWithLanguage.CopyFrom(this);
		textWithLanguage.CopyAttributes(this, true);
		return textWithLanguage;
	}

	internal override void CopyFrom(ShapeCopyable source)
	{
		TextWithLanguage textWithLanguage = (TextWithLanguage)source;
		spacing = textWithLanguage.spacing;
		offset = textWithLanguage.offset;
		language = textWithLanguage.language;
	}
}
