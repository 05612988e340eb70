/*
 * Exposes the compact and type attributes of an HTML unordered list element to scripts through
 * tagged properties.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[Tag("HTMLUListElement")]
[Scope(ElementKind.Html)]
internal sealed class HtmlUListElement : DomElement
{
    [Tag("compact")]
    public bool Compact
    {
        get
        {
            // True whenever the attribute node is present, whatever its value.
            return Accessors.HasAttributeNode(this, Config2.CatalogKeys.CatalogKey043);
        }
        set
        {
            Accessors.ApplyAttribute(this, Config2.CatalogKeys.CatalogKey043, new bool?(value));
        }
    }

    [Tag("type")]
    public string Type
    {
        get
        {
            // Returns an empty string when the attribute is absent.
            return GetAttribute(Config2.CatalogKeys.CatalogKey041, string.Empty);
        }
        set
        {
            SetAttribute(Config2.CatalogKeys.CatalogKey041, value);
        }
    }
}
