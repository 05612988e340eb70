/*
 * Script-visible HTMLModElement that exposes cite and dateTime as strings backed by element
 * attributes. Getters pass string.Empty as the default, and setters hand the value straight to
 * SetAttribute.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[Tag("HTMLModElement")]
[Scope(ElementKind.Html)]
internal sealed class HtmlModElement : DomElement
{
    [Tag("cite")]
    public string Cite
    {
        get
        {
            string result = GetAttribute(Config2.CatalogKeys.aivk, string.Empty);
            return result;
        }
        set { SetAttribute(Config2.CatalogKeys.aivk, value); }
    }

    [Tag("dateTime")]
    public string DateTime
    {
        get
        {
            string result = GetAttribute(Config2.CatalogKeys.CatalogKey070, string.Empty);
            return result;
        }
        set { SetAttribute(Config2.CatalogKeys.CatalogKey070, value); }
    }
}
