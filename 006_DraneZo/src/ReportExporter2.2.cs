/// <summary>
/// Wraps one EastAsianLayoutProperty as a style catalog. It exposes the property as a single sheet
/// named "Src" and has no rules. WriteDetails appends a CosKernelRange element holding the index
/// and the property's angle.
/// </summary>
internal sealed class ReportExporter2 : IStyleCatalog
{
    private EastAsianLayoutProperty document;
    public EastAsianLayoutProperty GetDocument()
    {
        return this.document;
    }
    public void SetDocument(EastAsianLayoutProperty value)
    {
        this.document = value;
    }
    public NameValuePair2[] GetSheets()
    {
        return new NameValuePair2[]
        {
            new NameValuePair2("Src", this.document)
        };
    }
    public ChildNode2[] GetRules() {
        return new ChildNode2[0];
    }
    internal void WriteDetails(ContentWriter writer, int index)
    {
        ContentWriter element = new ContentWriter("CosKernelRange");
        writer.AddChild(element);
        element.AddAttribute(new XmlAttribute2("Index", index.ToString()));
        // SetDocument must be called first, because the angle is read from the stored document.
        element.AddAttribute(new XmlAttribute2("Deg", NumberFormatting.FormatWithSpace(this.document.GetAngle())));
    }
}
