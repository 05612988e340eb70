/*
 * Exposes the table column element's attributes to script as properties that read and write the
 * element's attribute store, each tied to one catalog key. A missing attribute reads back as an
 * empty string.
 */
using System;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[Tag("HTMLTableColElement")]
[Scope(ElementKind.Html)]
internal sealed class HtmlTableColumnElement : DomElement
{
	[Tag("align")]
	public string Align
	{
		get
		{
			return GetAttribute(Config2.CatalogKeys.CatalogKey023, string.Empty);
		}
		set
		{
			SetAttribute(Config2.CatalogKeys.CatalogKey023, value);
		}
	}

	[Tag("ch")]
	public string Ch
	{
		get
		{
			return GetAttribute(Config2.CatalogKeys.CatalogKey088, string.Empty);
		}
		set
		{
			SetAttribute(Config2.CatalogKeys.CatalogKey088, value);
		}
	}

	[Tag("chOff")]
	public string ChOff
	{
		get
		{
			return GetAttribute(Config2.CatalogKeys.CatalogKey089, string.Empty);
		}
		set
		{
			SetAttribute(Config2.CatalogKeys.CatalogKey089, value);
		}
	}

	[Tag("span")]
	public int Span
	{
		// Span has only a setter, so script can assign it but this class gives no way to read it
		// back. The integer goes to SetAttribute as is.
		set
		{
			SetAttribute(Config2.CatalogKeys.CatalogKey109, value);
		}
	}

	[Tag("vAlign")]
	public string VAlign
	{
		get
		{
			return GetAttribute(Config2.CatalogKeys.CatalogKey095, string.Empty);
		}
		set
		{
			SetAttribute(Config2.CatalogKeys.CatalogKey095, value);
		}
	}

	[Tag("width")]
	public string Width
	{
		get
		{
			return GetAttribute(Config2.CatalogKeys.CatalogKey014, string.Empty);
		}
		set
		{
			SetAttribute(Config2.CatalogKeys.CatalogKey014, value);
		}
	}
}
