/*
 * Turns an XML stream of part elements into an uncompressed in-memory archive. BuildArchive walks
 * the root's content and hands each matching part to ReadPart, which may record a link entry and
 * writes each child's content as an archive entry. Afterwards the entries list, seeded by the
 * constructor with two embedded entries, is serialized as one more XML entry. The list is never
 * cleared, so a second BuildArchive call writes the earlier entries again.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

internal sealed class ArchiveBuilder {
    private ArchiveEntryStream archive;
    private List<LabelData> entries;

    public ArchiveBuilder() {
        this.entries = new List<LabelData>();
        AddEmbeddedEntry(StringTable.xjd(-301381499), StringTable.xjd(-301380796));
        AddEmbeddedEntry(StringTable.xjd(-301381404), StringTable.xjd(-301381390));
    }

    /// <summary>
    /// Link entries keep the name in Category with IsEnabled false, while embedded entries below
    /// keep it in Tooltip with IsEnabled true; both append, so list order is call order.
    /// </summary>
    internal void AddLinkEntry(string name, string val) {
        LabelData rel = new LabelData();
        rel.IsEnabled = false;
        rel.Category = name;
        rel.Label = val;
        this.entries.Add(rel);
    }

    internal void AddEmbeddedEntry(string name, string val) {
        LabelData rel = new LabelData();
        rel.IsEnabled = true;
        rel.Tooltip = name;
        rel.Label = val;
        this.entries.Add(rel);
    }

    public Stream BuildArchive(Stream ms) {

        MemoryStream outStream = new MemoryStream();
        this.archive = new ArchiveEntryStream(outStream);

        this.archive.SetCompressionMethod(CompressionMethod.Stored);

        XmlTokenReader xmlr = new XmlTokenReader(ms);
        // Read after MoveToContent steps inside the root element, so the loop starts from the
        // root's content instead of the root itself.
        xmlr.MoveToContent();
        xmlr.Read();
        while (DocumentHelpers.AdvanceToStart(xmlr)) {
            if (xmlr.GetQualifiedName() == StringTable.xjd(-301413329)) {
                this.ReadPart(xmlr);
            }
        }

        //Write the contents
        XmlStreamWriter w = StreamHelper.CreateEntryWriter(StringTable.xjd(-301381422), this.archive, true, ApplicationInfo.GetFifthLabel());
        XmlTreeExporter.WriteNodes(w, this.entries);
        w.Flush();

        // Finish has to run before rewinding so the archive's trailing data is in outStream;
        // Position 0 lets the caller read from the start.
        this.archive.Flush();
        this.archive.Finish();
        outStream.Position = 0;

        //Return the output stream.
        return outStream;
    }

    private void ReadPart(XmlTokenReader xmlr) {
        string name = null;
        string type = null;

        if (xmlr.HasAttributes()) {

            while (xmlr.MoveToNextAttribute()) {
                string s = xmlr.GetQualifiedName();

                if (s == StringTable.xjd(-301357850))
                    name = xmlr.ReadValueString();
                else if (s == StringTable.xjd(-301413340))
                    type = xmlr.ReadValueString();
                else if (s == StringTable.xjd(-301413366))
                    xmlr.ReadValueString();

            }
        }

        // A name attribute is required, since name.Substring(1) below dereferences it.
        if (ExtensionParser.GetExtensionOf(name) != StringTable.xjd(-301383580)) {
            AddLinkEntry(name, type);
        }

        xmlr.Read();

        // Every child is written, so each must be one of the two recognised kinds, or bytes stays
        // null. Inner XML becomes UTF-8 bytes, element text is Base64-decoded, and all children
        // share the entry name without its first character: "/a.xml" gives "a.xml".
        while (DocumentHelpers.AdvanceToStart(xmlr)) {
            byte[] bytes = null;
            if (xmlr.GetQualifiedName() == StringTable.xjd(-301413256)) {
                string s = xmlr.ReadInnerXml();
                bytes = Encoding.UTF8.GetBytes(s);
            } else if (xmlr.GetQualifiedName() == StringTable.xjd(-301413270)) {
                bytes = Convert.FromBase64String(xmlr.ReadElementText());
            }
            PackageWriter3.WriteEntry(this.archive, name.Substring(1), bytes, 0, bytes.Length);
        }
    }

}
