/*
 * Exposes the heading element's align attribute to script. Reads pass an empty string as the
 * default, and writes go straight to the attribute.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[Tag("HTMLHeadingElement")]
[Scope(ElementKind.Window)]
internal sealed class HtmlHeadingElement : DomElement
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
}
