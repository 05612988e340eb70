/*
 * Writes XML through the inherited writer. WritePoint opens the document and a root element
 * carrying two formatted coordinates, then leaves that root open. Tagged values, values and
 * embedded fonts written next nest inside the root until WriteDocumentEnd closes it and ends the
 * document.
 */
using System.Globalization;
using System.IO;
internal sealed class XmlDocumentWriter5 : XslTransformBase
{
    public void WritePoint(float x, float y)
    {
        writer.WriteStartDocument();
        writer.WriteStartElement(StringDecoder2.GetString(1580909456));
        writer.WriteAttributeString(StringDecoder2.GetString(1580377695), NumberFormat2.dphd(x));
        writer.WriteAttributeString(StringDecoder2.GetString(1580630770), NumberFormat2.dphd(y));
    }
    public void WriteDocumentEnd()
    {
        writer.WriteEndElement();
        writer.WriteEndDocument();
    }
    /// <summary>
    /// The id is written with the invariant culture, so its digits do not depend on the current
    /// locale; WriteValue shares these attribute names and differs only in its element name.
    /// </summary>
    public void WriteTaggedValue(uint id, string name)
    {
        writer.WriteStartElement(StringDecoder2.GetString(1580693716));
        writer.WriteAttributeString(StringDecoder2.GetString(1580718051), id.ToString(CultureInfo.InvariantCulture));
        writer.WriteAttributeString(StringDecoder2.GetString(1580909479), name);
        writer.WriteEndElement();
    }
    public void WriteValue(uint id, string name)
    {
        writer.WriteStartElement(StringDecoder2.GetString(1580909497));
        writer.WriteAttributeString(StringDecoder2.GetString(1580718051), id.ToString(CultureInfo.InvariantCulture));
        writer.WriteAttributeString(StringDecoder2.GetString(1580909479), name);
        writer.WriteEndElement();
    }
    /// <summary>
    /// Returns without writing anything when every font stream is null, so no empty container is
    /// written. Family names are read at the same index as the streams, so the two lists must line
    /// up.
    /// </summary>
    public void WriteEmbeddedFiles(FontCache3 fonts, ReportBuilder3 builder, ResourceEntry5 entry)
    {
        bool flag = false;
        foreach (Stream item in fonts.FontStreams())
        {
            if (item != null)
            {
                flag = true;
                break;
            }
        }
        if (!flag)
        {
            return;
        }
        writer.WriteStartElement(StringDecoder2.GetString(1580909491));
        for (int i = 0; i < fonts.FontStreams().Count; i++)
        {
            if (fonts.FontStreams()[i] == null)
            {
                continue;
            }
            writer.WriteStartElement(StringDecoder2.GetString(1580697201));
            writer.WriteAttributeString(StringDecoder2.GetString(1580909151), fonts.FamilyNames()[i]);
            ResourceEntry5 record;
            // Each stream becomes the buffer of a new keyed record, and the returned key is
            // written as an attribute that links the element to that record.
            string text = builder.CreateKeyedRecord(entry, out record);
            record.SetBuffer(fonts.FontStreams()[i]);
            writer.WriteAttributeString(StringDecoder2.GetString(1580909479), text);
            writer.WriteEndElement();
        }
        writer.WriteEndElement();
    }
    public override string GetStylesheetName()
    {
        return StringDecoder2.GetString(1580909139);
    }
}
