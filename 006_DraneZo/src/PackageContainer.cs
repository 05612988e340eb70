/*
 * Holds a tree of package parts under a root store with an empty name and saves them as archive
 * entries. AddTextPart and AddXmlPart each create a part under the root and fill its stream with
 * fixed XML. The first is a relationships part pointing to /word/document.xml, the second an
 * extended-properties document. Save gathers every part reachable from the root into a list and
 * writes each one as an entry named by that part.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;

internal sealed class PackageContainer
{
    internal PackageContainer()
    {
    }

    public DocumentStore GetRootPart()
    {
        return this.root;
    }

    public List<ProjectManifest> GetParts()
    {
        return this.manifests;
    }

    public DocumentStore GetPart(string name)
    {
        DocumentStore result;
        // Returns null instead of throwing when no part is registered under the name.
        if (!this.parts.TryGetValue(name, out result))
        {
            return null;
        }
        return result;
    }

    public void Save(Stream stream)
    {
        ArchiveWriter writer = new ArchiveWriter(stream);
        List<DocumentStore> list = new List<DocumentStore>();
        this.root.gsvg(list);
        foreach (DocumentStore part in list)
        {
            // Each stream is rewound first, because writing it, as AddXmlPart does, leaves its
            // position at the end.
            part.gsve().Seek(0L, SeekOrigin.Begin);
            writer.AddEntry(part.cjmx(), part.gsve());
        }
        writer.Save();
    }

    internal void AddTextPart()
    {
        DocumentStore part = this.GetRootPart().gsvh("/_rels/.rels");
        part.gsvf(new MemoryStream(Encoding.ASCII.GetBytes("<?xml version=\"1.0\" encoding=\"utf-8\" standalone=\"yes\"?><Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\"><Relationship Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/officeDocument\" Target=\"/word/document.xml\" Id=\"rId1\" /></Relationships>")));
    }

    internal void AddXmlPart()
    {
        DocumentStore part = this.GetRootPart().gsvh("/docProps/app.xml");
        part.gsvf(new MemoryStream());
        System.Xml.XmlTextWriter xmlTextWriter = new System.Xml.XmlTextWriter(part.gsve(), Encoding.UTF8);
        xmlTextWriter.Formatting = System.Xml.Formatting.Indented;
        xmlTextWriter.WriteStartDocument();
        xmlTextWriter.WriteStartElement("Properties", "http://schemas.openxmlformats.org/officeDocument/2006/extended-properties");
        xmlTextWriter.WriteAttributeString("xmlns:vt", "http://schemas.openxmlformats.org/officeDocument/2006/docPropsVTypes");
        xmlTextWriter.WriteStartElement("Template");
        xmlTextWriter.WriteStartElement("XPackage");
        xmlTextWriter.WriteAttributeString("MajorVersion", "09.001");
        xmlTextWriter.WriteAttributeString("BuildVersion", "1023");
        xmlTextWriter.WriteEndElement();
        xmlTextWriter.WriteEndElement();
        xmlTextWriter.WriteEndElement();
        xmlTextWriter.WriteEndDocument();
        // The writer is flushed but not closed, so the part's stream stays open for Save to rewind
        // and read later.
        xmlTextWriter.Flush();
    }

    private readonly DocumentStore root = new DocumentStore(string.Empty, null);

    private readonly List<ProjectManifest> manifests = new List<ProjectManifest>();

    private Dictionary<string, DocumentStore> parts = new Dictionary<string, DocumentStore>();
}
