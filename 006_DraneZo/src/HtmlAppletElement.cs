using System.Runtime.InteropServices;

/// <summary>
/// Script-visible applet element; each property is stored in a named attribute, and a missing one
/// reads as an empty string.
/// </summary>
[ComVisible(true)]
[Scriptable]
[Tag("HTMLAppletElement")]
[Scope(ElementKind.Html)]
internal sealed class HtmlAppletElement : DomElement
{
	[Tag("align")]
	public string Align
	{
		get
		{
			return GetAttribute(Config2.CatalogKeys.Align, string.Empty);
		}
		set
		{
			SetAttribute(Config2.CatalogKeys.Align, value);
		}
	}

	[Tag("alt")]
	public string Alt
	{
		get
		{
			return GetAttribute(Config2.CatalogKeys.Alt, string.Empty);
		}
		set
		{
			SetAttribute(Config2.CatalogKeys.Alt, value);
		}
	}

	[Tag("archive")]
	public string Archive
	{
		get
		{
			return GetAttribute(Config2.CatalogKeys.Archive, string.Empty);
		}
		set
		{
			SetAttribute(Config2.CatalogKeys.Archive, value);
		}
	}

	[Tag("code")]
	public string Code
	{
		get
		{
			return GetAttribute(Config2.CatalogKeys.Code, string.Empty);
		}
		set
		{
			SetAttribute(Config2.CatalogKeys.Code, value);
		}
	}

	[Tag("codeBase")]
	public string CodeBase
	{
		get
		{
			return GetAttribute(Config2.CatalogKeys.CodeBase, string.Empty);
		}
		set
		{
			SetAttribute(Config2.CatalogKeys.CodeBase, value);
		}
	}

	[Tag("height")]
	public string Height
	{
		get
		{
			return GetAttribute(Config2.CatalogKeys.CatalogKey018, string.Empty);
		}
		set
		{
			SetAttribute(Config2.CatalogKeys.CatalogKey018, value);
		}
	}

	/// <summary>
	/// Hspace and Vspace can only be set; they have no getter.
	/// </summary>
	[Tag("hspace")]
	public int Hspace
	{
		set
		{
			SetAttribute(Config2.CatalogKeys.Hspace, value);
		}
	}

	[Tag("name")]
	public string Name
	{
		get
		{
			return GetAttribute(Config2.CatalogKeys.Name, string.Empty);
		}
		set
		{
			SetAttribute(Config2.CatalogKeys.Name, value);
		}
	}

	[Tag("object")]
	public string Object
	{
		get
		{
			return GetAttribute(Config2.CatalogKeys.Object, string.Empty);
		}
		set
		{
			SetAttribute(Config2.CatalogKeys.Object, value);
		}
	}

	[Tag("vspace")]
	public int Vspace
	{
		set
		{
			SetAttribute(Config2.CatalogKeys.Vspace, value);
		}
	}

	[Tag("width")]
	public string Width
	{
		get
		{
			return GetAttribute(Config2.CatalogKeys.Width, string.Empty);
		}
		set
		{
			SetAttribute(Config2.CatalogKeys.Width, value);
		}
	}
}
