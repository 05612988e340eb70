/*
 * Writes the session's shared string table as an XML document. The root element carries a mode
 * attribute and two counts, followed by one element per entry. Plain tokens and null entries
 * become a single text element. Marker tokens are split into TextSegment runs, and each run gets
 * an optional style element before its text.
 */
using System;
using System.Xml.Serialization;

internal sealed class ReportXmlWriter3
{
    private DocumentSession session;
    private ManifestBuilder builder;

    internal ReportXmlWriter3(ManifestBuilder builder)
        {
            session = builder.model;
            this.builder = builder;
        }

    internal void WriteDocument(System.Xml.XmlTextWriter writer)
        {
            writer.WriteStartDocument(true);
            writer.WriteStartElement(StringTable2.fmp(1901528654));
            // The same attribute name gets one of two values, depending on the static
            // NumberFormatter.eer flag.
            if (NumberFormatter.eer)
            {
                writer.WriteAttributeString(StringTable2.fmp(1901549226), NumberFormatter.eet);
            }
            else
            {
                writer.WriteAttributeString(StringTable2.fmp(1901549226), NumberFormatter.eeu);
            }

            SharedStringTable table = session.GetItems().dwb;
            // The first count is the table's total references and the second its entry count, both
            // formatted through NumberFormatter.eex.
            writer.WriteAttributeString(StringTable2.fmp(1901528696), NumberFormatter.eex(table.GetTotalReferences()))
                 ;
            writer.WriteAttributeString(StringTable2.fmp(1901528676), NumberFormatter.eex(table.Count()))
                 ;
            // count is read once before the loop, and entries are written in index order.
            for (int count = table.Count(), i = 0; i < count; i++)
            {
                Token2 token = table.entries[i];
                writer.WriteStartElement(StringTable2.fmp(1901528598));
                // A null entry still produces an element with a fixed text, so the output has
                // exactly one element per table index.
                if (token == null)
                {
                    WriteText(writer, StringTable2.fmp(1901528577));
                }
                else if (token.IsMarker())
                {
                    // The IsMarker check is what allows the cast to SegmentedRecord; a marker
                    // token of any other type would throw InvalidCastException.
                    WriteSegmentedRecord(writer, (SegmentedRecord) token);
                }
                else
                {
                    WriteToken(writer, token);
                }

                writer.WriteEndElement();
            }

            writer.WriteEndElement();
            writer.WriteEndDocument();
            // Flush pushes buffered output to the underlying stream without closing the writer,
            // which stays with the caller.
            writer.Flush();
        }

    private void WriteToken(System.Xml.XmlTextWriter writer, Token2 token)
        {
            WriteText(writer, token.Text);
        }

    private void WriteText(System.Xml.XmlTextWriter writer, string text)
        {
            // The text is converted by eey first. When njf is true for the converted value, an
            // attribute with a fixed name, null namespace and fixed value is added before the
            // text.
            string value = NumberFormatter.eey(text);
            writer.WriteStartElement(StringTable2.fmp(1901544317));
            if (NumberFormatter.njf(value))
            {
                writer.WriteAttributeString(StringTable2.fmp(1901528585), null, StringTable2.fmp
                    (1901528633));
            }

            writer.WriteString(value);
            writer.WriteEndElement();
        }

    private void WriteSegmentedRecord(System.Xml.XmlTextWriter writer, SegmentedRecord record)
        {
            // A record with empty Data is written from its plain Text, like an ordinary token.
            if (record.Data().Length == 0)
            {
                WriteText(writer, record.Text);
                return;
            }

            // dzs splits the record into TextSegment items using the session. Each item becomes a
            // wrapper element holding a style element written by XmlReportWriter2.WriteCellStyle,
            // when it has a style, and then its text.
            System.Collections.ArrayList segments = TextSegment.dzs(record, null, session);
            for (int i = 0; i < segments.Count; i++)
            {
                TextSegment segment = (TextSegment) segments[i];
                writer.WriteStartElement(StringTable2.fmp(1901528577));
                if (segment.Style != null)
                {
                    writer.WriteStartElement(StringTable2.fmp(1901528614));
                    XmlReportWriter2.WriteCellStyle(segment.Style, writer, StringTable2.fmp(1901528528));
                    writer.WriteEndElement();
                }

                WriteText(writer, segment.Text);
                writer.WriteEndElement();
            }
        }
}
