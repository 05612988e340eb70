/// <summary>
/// Loads label links from a linkbase XML document. The base loader's document is handed to the
/// label linkbase reference, references are resolved against the schema refs, and each root child
/// with a matching local name becomes a LabelLink.
/// </summary>
internal sealed class LabelLinkbaseLoader : LinkbaseLoader
{
    private Aspose.Finance.Xbrl.LabelLinkbaseRef linkbaseRef;

    internal LabelLinkbaseLoader(Aspose.Finance.Xbrl.LabelLinkbaseRef linkbaseRef, string path)
        : base(path)
    {
        this.linkbaseRef = linkbaseRef;
        this.linkbaseRef.SetXmlDocument(document);
    }

    internal void LoadLabelLinks(Aspose.Finance.Xbrl.SchemaRefCollection schemaRefs)
    {
        // When there is no root element, nothing is loaded and Links stays unchanged.
        if (rootNode == null)
        {
            return;
        }
        LoadReferences(linkbaseRef, schemaRefs);
        foreach (System.Xml.XmlNode childNode in rootNode.ChildNodes)
        {
            if (childNode.LocalName.Equals(StringTable2.fmp(1901462851)))
            {
                linkbaseRef.Links.Add(new Aspose.Finance.Xbrl.LabelLink(childNode));
            }
        }
    }
}
