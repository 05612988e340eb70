/// <summary>
/// Script-visible HTML label element. Its AccessKey and For properties read and write element
/// attributes under Config2.CatalogKeys entries.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Scriptable]
[Tag("HTMLLabelElement")]
[Scope(ElementKind.Html)]
internal sealed class HTMLLabelElement : DomElement
{
    private FormElement2 form;

    [Tag("accessKey")]
    public string AccessKey
    {
        get
        {
            string b = GetAttribute(Config2.CatalogKeys.AccessKey, string.Empty);

            return b;
        }
        set
        {
            SetAttribute(Config2.CatalogKeys.AccessKey, value);
        }
    }

    [Tag("")]
    public string For
    {
        get
        {
            // For uses the ElementNames key, not AccessKey. Both getters pass string.Empty as the
            // fallback when reading.
            string b = GetAttribute(Config2.CatalogKeys.ElementNames, string.Empty);

            return b;
        }
        set
        {
            SetAttribute(Config2.CatalogKeys.ElementNames, value);
        }
    }
}
