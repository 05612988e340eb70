/// <summary>
/// Holds a manifest parsed from XML: ElementDefinition items, a name and an owner link kind.
/// LoadFromPackage looks up the metadata entry with fallback names, returns null when none exists,
/// and disposes the entry stream after parsing. LoadFromStream loads XML with XmlResolver set to
/// null, so no external DTD or entity is fetched, and parses only the first top-level node whose
/// local name matches the root name, returning null otherwise. ParseNode gathers matching child
/// elements in document order, leaving an empty array when none match, then reads attributes: one
/// sets the name, another sets OwnerLink to Manifest only when its value equals the root name.
/// </summary>
internal sealed class ManifestDocument
{
    private ElementDefinition[] items;
    private string name;
    private OwnerLinkKind ownerLink;
    internal ElementDefinition[] GetItems()
    {
        return items;
    }

    internal void SetItems(ElementDefinition[] value)
    {
        items = value;
    }

    internal string GetName()
    {
        return name;
    }

    internal void SetName(string value)
    {
        name = value;
    }

    internal OwnerLinkKind GetOwnerLink()
    {
        return ownerLink;
    }

    internal void SetOwnerLink(OwnerLinkKind value)
    {
        ownerLink = value;
    }

    internal static ManifestDocument LoadFromPackage(ArchiveWriter2 archive, string metaFileName, string[] fileNames)
    {
        PackageEntry entry = PdfHelpers.FindEntryWithFallback(archive, metaFileName, fileNames);
        if (entry == null)
        {
            return null;
        }
        using (ResourceStream stream = entry.OpenStream())
        {
            return LoadFromStream(stream);
        }
    }

    internal static ManifestDocument LoadFromStream(System.IO.Stream stream)
    {
        var xmlDocument = new System.Xml.XmlDocument();
        xmlDocument.XmlResolver = null;
        xmlDocument.Load(stream);
        foreach (System.Xml.XmlNode childNode in xmlDocument.ChildNodes)
        {
            if (childNode.LocalName.Equals(StringDecoder2.GetString(1580953341), System.StringComparison.OrdinalIgnoreCase))
            {
                return ParseNode(childNode);
            }
        }
        return null;
    }

    internal static ManifestDocument ParseNode(System.Xml.XmlNode node)
    {
        ManifestDocument document = new ManifestDocument();
        ReadItems(node, document);
        ReadAttributes(node, document);
        return document;
    }

    private static void ReadItems(System.Xml.XmlNode node, ManifestDocument document)
    {
        var list = new System.Collections.Generic.List<ElementDefinition>();
        foreach (System.Xml.XmlNode childNode in node.ChildNodes)
        {
            if (childNode.LocalName.Equals(StringDecoder2.GetString(1580953335), System.StringComparison.OrdinalIgnoreCase))
            {
                list.Add(ElementDefinition.FromXml(childNode));
            }
        }
        document.SetItems(list.ToArray());
    }

    private static void ApplyOwnerLink(ManifestDocument document, System.Xml.XmlAttribute attribute)
    {
        if (attribute.Value.Equals(StringDecoder2.GetString(1580953341), System.StringComparison.OrdinalIgnoreCase))
        {
            document.SetOwnerLink(OwnerLinkKind.Manifest);
        }
    }

    private static void ReadAttributes(System.Xml.XmlNode node, ManifestDocument document)
    {
        foreach (System.Xml.XmlAttribute attribute in node.Attributes)
        {
            if (attribute.LocalName.Equals(StringDecoder2.GetString(1581236023), System.StringComparison.OrdinalIgnoreCase))
            {
                document.SetName(attribute.Value);
            }
            else if (attribute.LocalName.Equals(StringDecoder2.GetString(1580953221), System.StringComparison.OrdinalIgnoreCase))
            {
                ApplyOwnerLink(document, attribute);
            }
        }
    }
}
