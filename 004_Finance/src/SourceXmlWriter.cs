/*
 * Writes the session's options as a standalone XML document. It holds a root element with two
 * prefixed attributes and one container element, with one element per option inside it in list
 * order.
 */
using System.Xml;

using Aspose.Finance.Xbrl;
internal sealed class SourceXmlWriter
{
    private DocumentSession session;
    private ManifestBuilder builder;

    internal SourceXmlWriter(ManifestBuilder builder)
    {
        this.session = builder.model;
        this.builder = builder;
    }

    internal void WriteDocument(XmlTextWriter writer)
    {
        writer.WriteStartDocument(true);
        writer.WriteStartElement(StringTable2.fmp(1901534388));
        writer.WriteAttributeString(StringTable2.fmp(1901549226), StringTable2.fmp(1901531944), null, StringTable2.fmp(1901532033));
        writer.WriteAttributeString(StringTable2.fmp(1901549226), StringTable2.fmp(1901544249), null, StringTable2.fmp(1901549474));
        writer.WriteStartElement(StringTable2.fmp(1901531728));
        NamedItemCollection2 items = this.session.GetOptions();
        for (int index = 0; index < items.Count; index++)
        {
            ListItem item = items[index];
            this.WriteItem(writer,item);
        }
        writer.WriteEndElement();
        writer.WriteEndElement();
        writer.WriteEndDocument();
        // The writer is flushed but not closed, so the caller still owns it.
        writer.Flush();
    }

    private void WriteItem(XmlTextWriter writer, ListItem item)
    {
        string name = item.Description;
        string text = item.Text;
        // Each option becomes an element named by its Description, with selectedName as an
        // attribute; its text is written raw, so eey's output goes in unescaped.
        writer.WriteStartElement(name);
        writer.WriteAttributeString(StringTable2.fmp(1901549226),null,item.selectedName);
        writer.WriteRaw(NumberFormatter.eey(text));
        writer.WriteEndElement();
    }
}
