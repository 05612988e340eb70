/*
 * Reads a package into a list of ConfigDocument objects and writes that list back out. Reading
 * finds one page XML, checks its root element, and adds a ConfigDocument for each
 * ReportCardContent child that has an ImagePath. Saving writes DocumentInfo.xml with one
 * YkkImagePage element per document and saves each document's entries under a derived name. The
 * resource naming overrides all use the fixed name "ReportImage.jpg". Reset empties the list.
 */
using System;
using System.IO;
using System.Xml;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.Drawing;

internal sealed class ManifestDocument2 : ResourceLoader10
{
    /// <summary>
    /// The registry constructor seeds this list with one blank document. The package constructor
    /// adds one document per qualifying ReportCardContent child and nothing else.
    /// </summary>
    private IList<ConfigDocument> documents = new List<ConfigDocument>();

    private string pagePath;

    internal ManifestDocument2(ResourceRegistry4 registry)
    {
        documents.Add(new ConfigDocument());
    }

    internal ManifestDocument2(StreamPackage package, ResourceRegistry4 registry)
    {
        if (package == null)
        {
            throw new ArgumentException("Lck file must not be empty");
        }
        // The page path comes first from the "LckFileInfo" store entry, if there is one. Otherwise
        // it stays null and the item scan below supplies it.
        ResourceEntry3 fileInfo = package.GetStore().GetEntry("LckFileInfo");
        pagePath = fileInfo?.GetPath();
        ResourceEntry5 pageEntry = null;
        Match match;
        foreach (ResourceEntry5 item in package.GetItems())
        {
            // Matches archive paths ending in four digits followed by ".xml", ignoring case. Group
            // 1 holds just that tail, so "pages/0001.xml" gives "0001.xml".
            match = Regex.Match(item.GetArchivePath(), "^.*(\\d{4}\\.xml)$", RegexOptions.IgnoreCase);
            if (match.Success)
            {
                if (pagePath == null)
                {
                    pagePath = match.Groups[1].Value;
                }
                // pageEntry is always the first matching item, whether or not pagePath already
                // came from LckFileInfo. If nothing matches, pageEntry stays null.
                pageEntry = item;
                break;
            }
        }
        if (pagePath == null)
        {
            throw new ArgumentException("Lck must have at least one page");
        }
        // The resolved path is written back into pagePath and set as the registry's current tag
        // before the stream lookup below uses it.
        registry.SetCurrentTag(pagePath = SvgParser.ResolvePath(pagePath));
        Stream stream = package.ResolveStream(pagePath, null);
        if (stream == null || stream.Length == 0L)
        {
            throw new ArgumentException($"Content of page stream {pagePath} is empty");
        }
        XmlDocument xmlDocument = new XmlDocument();
        SvgParser.AppendXmlDeclaration(xmlDocument);
        xmlDocument.Load(stream);
        // The qualified root name must be exactly "ReportCasePage", so a prefixed root is
        // rejected.
        if (xmlDocument.DocumentElement!.Name != "ReportCasePage")
        {
            throw new ArgumentException("This is not a valid Lck file. Missing root element.");
        }
        // Only direct children are checked, and they are compared by LocalName. A child without an
        // ImagePath attribute, or with an empty one, adds nothing.
        foreach (XmlNode childNode in xmlDocument.DocumentElement.ChildNodes)
        {
            string localName = childNode.LocalName;
            string text = localName;
            if (text == "ReportCardContent")
            {
                if (childNode.Attributes["ImagePath"] != null && !string.IsNullOrEmpty(childNode.Attributes["ImagePath"]!.Value))
                {
                    documents.Add(new ConfigDocument(childNode.Attributes["ImagePath"]!.Value, package, registry));
                }
            }
        }
        // LoadResource runs only after all documents have been built. It receives the first
        // matching item, which may be null.
        LoadResource(package, pageEntry, registry);
    }

    /// <summary>
    /// Returns the live list, so changes made by callers affect later Save and Reset calls.
    /// </summary>
    internal IList<ConfigDocument> GetItems()
    {
        IList<ConfigDocument> result = documents;
        return result;
    }

    internal void Save(ResourceRegistry4 registry, StreamPackage package)
    {
        registry.SetCurrentTag("YkkDocument/DocumentInfo.xml");
        ResourceEntry5 entry = new ResourceEntry5("YkkDocument/DocumentInfo.xml", "YkkDocument/YkkDocument.xsd");
        package.GetItems().Add(entry);
        CopyFrom(null);
        ResolveResource(registry, package, entry);
        XmlDocument xmlDocument = new XmlDocument();
        SvgParser.AppendXmlDeclaration(xmlDocument);
        xmlDocument.AppendChild(xmlDocument.CreateElement("YkkDocumentInfo", "YkkDocument/YkkDocument.xsd"));
        registry.ResetNesting();
        int num = 1;
        // The nesting counter is reset before this loop. The check after each item lets the item
        // that exceeds the limit still be written and listed before the loop stops.
        foreach (ConfigDocument item in documents)
        {
            item.CopyFrom(this);
            // With no source path the image name comes from the counter. For example num 3 gives
            // "Images/ReportCase003_01.jpg". The format pads only with "00", so num 12 gives
            // "ReportCase0012". With a source path this is that path with forward slashes and
            // any trailing ".xml" removed.
            string text2 = (string.IsNullOrEmpty(item.GetSourcePath()) ? $"Images/ReportCase00{num}_01.jpg" : Regex.Replace(item.GetSourcePath().Replace('\\', '/'), "\\.xml$", "", RegexOptions.IgnoreCase));
            if (string.IsNullOrEmpty(item.GetSourcePath()))
            {
                // The generated name is stored with ".xml" appended, so the next save takes the
                // source path branch for this item.
                item.SetSourcePath((text2 = $"Images/ReportCase00{num}_01.jpg") + ".xml");
            }
            XmlElement xmlElement = xmlDocument.CreateElement("YkkImagePage", "YkkDocument/YkkDocument.xsd");
            // With a source path, a trailing ".xml" was stripped above and is added back here. So
            // "Images\A.xml" becomes "Images/A.xml", and "Images/B" becomes "Images/B.xml".
            xmlElement.SetAttribute("ImagePath", text2 + ".xml");
            xmlDocument.DocumentElement!.AppendChild(xmlElement);
            // Entries are saved under the name without ".xml". The index XML refers to that same
            // name with ".xml" added.
            item.SaveEntries(registry, package, text2);
            num++;
            if (registry.IsNestingExceeded())
            {
                break;
            }
        }
        // The index is written only after the loop, so it lists exactly the items saved before any
        // break.
        xmlDocument.Save(entry.OpenStream());
    }

    internal override EntryCollection2 ReadResource(string path, Stream stream)
    {
        EntryCollection2 result = new SourceProcessor(path, stream);
        return result;
    }

    internal override string ComputeName(ResourceRegistry4 registry, EntryCollection2 collection)
    {
        return "ReportImage.jpg";
    }

    internal override string ResolveName(ResourceRegistry4 registry)
    {
        string result = registry.GetExtraValue("ReportImage.jpg");
        return result;
    }

    /// <summary>
    /// Registers "ReportImage.jpg" as an extra value under its own key. This is the key ResolveName
    /// reads back.
    /// </summary>
    internal override string GenerateName(ResourceRegistry4 registry)
    {
        registry.AddExtraValue("ReportImage.jpg", "ReportImage.jpg");
        return "ReportImage.jpg";
    }

    internal override EntryCollection2 CreateResource(ResourceRegistry4 registry, ResourceEntry5 entry)
    {
        // Builds an empty SourceProcessor with an empty thumbnail size. It then adds one
        // MarkerElement that holds the default marker.
        EntryCollection2 collection = ApplyThumbnailSize(new SourceProcessor(Array.Empty<IRenderable3>()), SizeF.Empty);
        collection.AddRange(new IRenderable[1]
        {
            new MarkerElement(new MarkerSet.Marker[] { MarkerSet.Markers.Default })
        });
        EntryCollection2 result = collection;
        return result;
    }

    /// <summary>
    /// Sums the entry counts of all documents. An empty list gives 0.
    /// </summary>
    internal int TotalEntryCount()
    {
        int num = 0;
        foreach (ConfigDocument item in documents)
        {
            num += item.GetEntries().Count;
        }
        return num;
    }

    internal override void Reset()
    {
        foreach (ConfigDocument item in documents)
        {
            // Each document is reset before the list is cleared, because after clearing they can
            // no longer be reached here.
            item.Reset();
        }
        documents.Clear();
        base.Reset();
    }
}
