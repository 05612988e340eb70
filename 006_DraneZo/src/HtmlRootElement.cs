/*
 * Script- and COM-visible element tagged HTMLHtmlElement whose version property is stored as the
 * attribute under CatalogKey055, with string.Empty passed as fallback.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[Tag("HTMLHtmlElement")]
[Scope(ElementKind.Html)]
internal sealed class HtmlRootElement : DomElement
{
    [Tag("version")]
    public string Version
    {
        get { return GetAttribute(Config2.CatalogKeys.CatalogKey055, string.Empty); }
        set { SetAttribute(Config2.CatalogKeys.CatalogKey055, value); }
    }
}
