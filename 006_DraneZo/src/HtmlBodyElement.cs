using System.Runtime.InteropServices;

// HTML HTMLBodyElement implementation
[ComVisible(true)]
[Scriptable]
[Tag("HTMLBodyElement")]
[Scope(ElementKind.Html)]
internal sealed class HtmlBodyElement : DomElement
{
	internal HtmlBodyElement(QualifiedName owner, DomDocument ownerDocument) : base(owner, ownerDocument)
	{
		// The display mode is set while the element is being constructed, before any attribute is
		// read.
		Accessors.SetDisplayMode(this, NameList.cutz);
	}

	// Get/Set the color of links that are active
	[Tag("aLink")]
	public string ALink
	{
		// A missing attribute is reported as an empty string, never as null; the same applies to
		// every property of this element.
		get { return GetAttribute(Config2.CatalogKeys.aitu, string.Empty); }
		set { SetAttribute(Config2.CatalogKeys.aitu, value); }
	}

	// Get/Set the location of a background image for the document
	[Tag("background")]
	public string Background
	{
		get { return GetAttribute(Config2.CatalogKeys.aitv, string.Empty); }
		set { SetAttribute(Config2.CatalogKeys.aitv, value); }
	}

	// Get/Set the document's background color
	[Tag("bgColor")]
	public string BgColor
	{
		get { return GetAttribute(Config2.CatalogKeys.aitw, string.Empty); }
		set { SetAttribute(Config2.CatalogKeys.aitw, value); }
	}

	// Get/Set the color of links that have not been visited
	[Tag("link")]
	public string Link
	{
		get { return GetAttribute(Config2.CatalogKeys.aitx, string.Empty); }
		set { SetAttribute(Config2.CatalogKeys.aitx, value); }
	}

	// Get/Set the color of text for the document
	[Tag("text")]
	public string Text
	{
		get { return GetAttribute(Config2.CatalogKeys.aity, string.Empty); }
		set { SetAttribute(Config2.CatalogKeys.aity, value); }
	}

	// Get/Set the color of links that have been visited by the user
	[Tag("vLink")]
	public string VLink
	{
		get { return GetAttribute(Config2.CatalogKeys.CatalogKey034, string.Empty); }
		// This property uses a catalogue key named differently from its neighbours; keep the same
		// key in the getter and the setter.
		set { SetAttribute(Config2.CatalogKeys.CatalogKey034, value); }
	}
}
