using System.Runtime.InteropServices;

/// <summary>
/// Script-visible wrapper for the HTML font element.
/// </summary>
[ComVisible(true)]
[Scriptable]
[Tag("HTMLFontElement")]
[Scope(ElementKind.Html)]
internal sealed class FontElement : DomElement
{
    [Tag("color")]
    public string Color
    {
        get
        {
            // Color and face read as an empty string when absent. Size falls back to a decoded
            // default instead.
            return GetAttribute(Config2.CatalogKeys.Color, string.Empty);
        }
        set
        {
            SetAttribute(Config2.CatalogKeys.Color, value);
        }
    }

    [Tag("face")]
    public string Face
    {
        get
        {
            return GetAttribute(Config2.CatalogKeys.Face, string.Empty);
        }
        set
        {
            SetAttribute(Config2.CatalogKeys.Face, value);
        }
    }

    [Tag("size")]
    public string Size
    {
        get
        {
            return GetAttribute(Config2.CatalogKeys.Size, StringDecoder2.GetString(1580717390));
        }
        set
        {
            SetAttribute(Config2.CatalogKeys.Size, value);
        }
    }
}
