[System.Runtime.InteropServices.ComVisible(true)]
[Scriptable]
[Tag("HTMLIFrameElement")]
[Scope(ElementKind.Html)]
internal sealed class HtmlIFrameElement : DomElement
{
    /// <summary>
    /// This field is never assigned here. The ContentDocument property below has no setter, so it
    /// stays null unless set elsewhere.
    /// </summary>
    Document8 contentDocument = null;
    /// <summary>
    /// Each reflected property reads its attribute and gives an empty string when the attribute is
    /// absent. Setting stores the value as given.
    /// </summary>
    [Tag("align")]
    public string Align
    {
        get { return this.GetAttribute(Config2.CatalogKeys.CatalogKey023, string.Empty); }
        set { this.SetAttribute(Config2.CatalogKeys.CatalogKey023, value); }
    }

    [Tag("frameBorder")]
    public string FrameBorder
    {
        get { return this.GetAttribute(Config2.CatalogKeys.CatalogKey044, string.Empty); }
        set { this.SetAttribute(Config2.CatalogKeys.CatalogKey044, value); }
    }

    [Tag("height")]
    public string Height
    {
        get { return this.GetAttribute(Config2.CatalogKeys.CatalogKey018, string.Empty); }
        set { this.SetAttribute(Config2.CatalogKeys.CatalogKey018, value); }
    }

    [Tag("longDesc")]
    public string LongDesc
    {
        get { return this.GetAttribute(Config2.CatalogKeys.CatalogKey045, string.Empty); }
        set { this.SetAttribute(Config2.CatalogKeys.CatalogKey045, value); }
    }

    [Tag("marginHeight")]
    public string MarginHeight
    {
        get { return this.GetAttribute(Config2.CatalogKeys.CatalogKey046, string.Empty); }
        set { this.SetAttribute(Config2.CatalogKeys.CatalogKey046, value); }
    }

    [Tag("marginWidth")]
    public string MarginWidth
    {
        get { return this.GetAttribute(Config2.CatalogKeys.CatalogKey047, string.Empty); }
        set { this.SetAttribute(Config2.CatalogKeys.CatalogKey047, value); }
    }

    [Tag("name")]
    public string Name
    {
        get { return this.GetAttribute(Config2.CatalogKeys.CatalogKey009, string.Empty); }
        set { this.SetAttribute(Config2.CatalogKeys.CatalogKey009, value); }
    }

    [Tag("scrolling")]
    public string Scrolling
    {
        get { return this.GetAttribute(Config2.CatalogKeys.CatalogKey049, string.Empty); }
        set { this.SetAttribute(Config2.CatalogKeys.CatalogKey049, value); }
    }

    [Tag("src")]
    public string Src
    {
        get { return this.GetAttribute(Config2.CatalogKeys.CatalogKey050, string.Empty); }
        set { this.SetAttribute(Config2.CatalogKeys.CatalogKey050, value); }
    }

    [Tag("width")]
    public string Width
    {
        get { return this.GetAttribute(Config2.CatalogKeys.CatalogKey014, string.Empty); }
        set { this.SetAttribute(Config2.CatalogKeys.CatalogKey014, value); }
    }

    [Tag("contentDocument")]
    internal Document8 ContentDocument { get; }

    /// <summary>
    /// Gives outside code access to the internal ContentDocument property.
    /// </summary>
    internal static class ContentDocumentExtensions
    {
        public static Document8 GetContentDocument(HtmlIFrameElement element)
        {
            return element.ContentDocument;
        }
    }
}
