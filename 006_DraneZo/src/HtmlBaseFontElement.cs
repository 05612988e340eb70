using System.Runtime.InteropServices;

/// <summary>
/// Represents BASEFONT element of HTML markup.
/// </summary>
[ComVisible(true)]
[Scriptable]
[Tag("HTMLBaseFontElement")]
[Scope(ElementKind.Window)]
internal sealed class HtmlBaseFontElement : DomElement
{
    /// <summary>
    /// Gets or sets the color attribute.
    /// </summary>
    [Tag("color")]
    public string Color
    {
        get { return GetAttribute(Config2.CatalogKeys.Color, string.Empty); }
        set { SetAttribute(Config2.CatalogKeys.Color, value); }
    }

    /// <summary>
    /// Gets or sets the face attribute.
    /// </summary>
    [Tag("face")]
    public string Face
    {
        get { return GetAttribute(Config2.CatalogKeys.Face, string.Empty); }
        set { SetAttribute(Config2.CatalogKeys.Face, value); }
    }

    /// <summary>
    /// Sets the size attribute.
    /// </summary>
    [Tag("size")]
    public int Size
    {
        set { SetAttribute(Config2.CatalogKeys.Size, value); }
    }
}
