/*
 * Script-visible list item element whose Type and Value properties go straight to element
 * attributes.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[Tag("HTMLLIElement")]
[Scope((ElementKind)1)]
internal sealed class ListItemElement : DomElement
{
	[Tag("type")]
	public string Type
	{
		get
		{
			return GetAttribute(Config2.CatalogKeys.aiug, string.Empty);
		}
		set
		{
			SetAttribute(Config2.CatalogKeys.aiug, value);
		}
	}

	[Tag("value")]
	public int Value
	{
		// Write-only: no getter reads it back.
		set
		{
			SetAttribute(Config2.CatalogKeys.CatalogKey040, value);
		}
	}
}
