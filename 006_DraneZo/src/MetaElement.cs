/*
 * Exposes the content, httpEquiv, name and scheme attributes of a meta element as string
 * properties visible to script. Each getter reads its key through GetAttribute with an
 * empty-string default, so a missing attribute reads as "" and not as null. Each setter writes
 * back under the same key.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[Tag("HTMLMetaElement")]
[Scope(ElementKind.Element)]
internal sealed class MetaElement : DomElement
{
	[Tag("content")]
	public string Content
	{
		get
		{
			return GetAttribute(Config2.CatalogKeys.aivg, string.Empty);
		}
		set
		{
			SetAttribute(Config2.CatalogKeys.aivg, value);
		}
	}

	[Tag("httpEquiv")]
	public string HttpEquiv
	{
		get
		{
			return GetAttribute(Config2.CatalogKeys.CatalogKey068, string.Empty);
		}
		set
		{
			SetAttribute(Config2.CatalogKeys.CatalogKey068, value);
		}
	}

	[Tag("name")]
	public string Name
	{
		get
		{
			return GetAttribute(Config2.CatalogKeys.aita, string.Empty);
		}
		set
		{
			SetAttribute(Config2.CatalogKeys.aita, value);
		}
	}

	[Tag("scheme")]
	public string Scheme
	{
		get
		{
			return GetAttribute(Config2.CatalogKeys.aivi, string.Empty);
		}
		set
		{
			SetAttribute(Config2.CatalogKeys.aivi, value);
		}
	}
}
