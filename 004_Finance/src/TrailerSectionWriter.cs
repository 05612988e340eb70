/*
 * Writes the file entries of a ManifestBuilder as an XML document: a standalone declaration, a
 * root element with one attribute, and one child element per entry. An entry with isEnabled set is
 * written by label; any other entry is written by format. Element and attribute names come from
 * the string table.
 */
using System.Xml;
using System.Xml.Schema;

internal sealed class TrailerSectionWriter
{
    private DocumentSession session;
    private ManifestBuilder builder;

    internal TrailerSectionWriter(ManifestBuilder stbInfo)
    {
        this.session = stbInfo.model;
        this.builder = stbInfo;
    }

    internal void WriteDocument(XmlTextWriter xw)
    {
        // true marks the document as standalone in the XML declaration.
        xw.WriteStartDocument(true);
        xw.WriteStartElement(StringTable2.fmp(1901532787));
        xw.WriteAttributeString(StringTable2.fmp(1901549226), null, StringTable2.fmp(1901532799));
        for (int i = 0; i < this.builder.fileEntries.Count; i++)
        {
            ParseOptions entry = (ParseOptions) this.builder.fileEntries[i];
            // Enabled entries are written by their label; the rest are keyed by their format
            // string. Both kinds also carry the entry's pattern.
            if (entry.isEnabled)
            {
                this.WriteNamedItem(xw, entry.label, entry.pattern);
            }
            else
            {
                this.WriteKeyedItem(xw, entry.format, entry.pattern);
            }
        }
        xw.WriteEndElement();
        xw.WriteEndDocument();
        // Flushes without closing, so the caller still owns the writer.
        xw.Flush();
    }

    private void WriteNamedItem(XmlTextWriter xw, string name, string InnerValue)
    {
        xw.WriteStartElement(StringTable2.fmp(1901532704));
        // The null argument selects the overload that takes a namespace, leaving the attribute
        // without one.
        xw.WriteAttributeString(StringTable2.fmp(1901532718), null, name);
        xw.WriteAttributeString(StringTable2.fmp(1901543531), null, InnerValue);
        xw.WriteEndElement();
    }

    private void WriteKeyedItem(XmlTextWriter xw, string name, string InnerValue)
    {
        xw.WriteStartElement(StringTable2.fmp(1901532638));
        xw.WriteAttributeString(StringTable2.fmp(1901532623), name);
        xw.WriteAttributeString(StringTable2.fmp(1901543531), InnerValue);
        xw.WriteEndElement();
    }
}
