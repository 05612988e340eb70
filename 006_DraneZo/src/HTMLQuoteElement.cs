/*
 * Script-visible DOM element whose Cite property reads and writes the element's cite attribute,
 * with string.Empty passed as the default on read.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[Tag("HTMLQuoteElement")]
[Scope(ElementKind.Html)]
internal sealed class HTMLQuoteElement : DomElement
{
    [Tag("cite")]
    public string Cite
    {
        get
        {
            object obj = GetAttribute(Config2.CatalogKeys.Cite, string.Empty);
            return (string) obj;
        }
        set
        {
            SetAttribute(Config2.CatalogKeys.Cite, value);
        }
    }
}
