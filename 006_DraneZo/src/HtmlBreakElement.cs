/// <summary>
/// Script-exposed DOM element with one string property, Clear. The property reads and writes the
/// element attribute keyed by Config2.CatalogKeys.CatalogKey035, and string.Empty is passed as the
/// default when reading.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Scriptable]
[Tag("HTMLBRElement")]
[Scope(ElementKind.Window)]
internal sealed class HtmlBreakElement : DomElement
{
    [Tag("clear")]
    public string Clear
    {
        get
        {
            return GetAttribute(Config2.CatalogKeys.CatalogKey035, string.Empty);
        }
        set
        {
            SetAttribute(Config2.CatalogKeys.CatalogKey035, value);
        }
    }
}
