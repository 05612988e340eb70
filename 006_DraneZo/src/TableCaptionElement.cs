/// <summary>
/// Scriptable caption element with a single Align property that reads and writes the attribute
/// under Config2.CatalogKeys.Align; the getter also passes a decoded string to GetAttribute.
/// </summary>
[global::System.Runtime.InteropServices.ComVisible(true)]
[Scriptable]
[Tag("HTMLTableCaptionElement")]
[Scope(ElementKind.Html)]
internal sealed class TableCaptionElement : DomElement
{
    [Tag("align")]
    public string Align
    {
        get
        {
            return GetAttribute(Config2.CatalogKeys.Align, StringDecoder2.GetString(1580697898));
        }
        set
        {
            SetAttribute(Config2.CatalogKeys.Align, value);
        }
    }
}
