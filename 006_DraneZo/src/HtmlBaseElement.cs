/*
 * Exposes a scriptable base element whose Href and Target properties read and write element
 * attributes, with an empty string as the read default.
 */
using System.Runtime.InteropServices;

[Scriptable]
[Tag("HTMLBaseElement")]
[ComVisible(true)]
[Scope(ElementKind.Html)]
internal sealed class HtmlBaseElement : DomElement
{
	[Tag("href")]
	public string Href
	{
		get
		{
			return GetAttribute(Config2.CatalogKeys.Href, string.Empty);
		}
		set
		{
			SetAttribute(Config2.CatalogKeys.Href, value);
		}
	}

	[Tag("target")]
	public string Target
	{
		get
		{
			return GetAttribute(Config2.CatalogKeys.CatalogKey025, string.Empty);
		}
		set
		{
			SetAttribute(Config2.CatalogKeys.CatalogKey025, value);
		}
	}
}
