/// <summary>
/// Script-visible media element whose Source property reads and writes one catalog-keyed attribute,
/// passing an empty string as the default when reading.
/// </summary>
[Scriptable]
[Tag("HTMLMediaElement")]
internal class HtmlMediaElement : DomElement
{
    [Tag("src")]
    internal string Source
    {
        get
        {
            return GetAttribute(Config2.CatalogKeys.CatalogKey050, string.Empty);
        }
        set
        {
            SetAttribute(Config2.CatalogKeys.CatalogKey050, value);
        }
    }
}
