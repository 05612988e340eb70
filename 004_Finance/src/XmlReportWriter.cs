/*
 * Serialises the session's catalog metadata as one standalone XML document: a root element with
 * five attributes sharing one prefix, then one child element per catalog property. The text
 * properties are always written, while the three dates and the depth appear only when set. The
 * writer is flushed but not closed, so the caller keeps ownership of it.
 */
using System;
using System.Globalization;
using System.Xml;

internal class XmlReportWriter
{
    private DocumentSession session;
    private ManifestBuilder builder;

    internal XmlReportWriter(ManifestBuilder fileToSave)
    {
        // The session is the builder's model, captured once at construction.
        this.session = fileToSave.model;
        this.builder = fileToSave;
    }

    internal void WriteDocument(XmlTextWriter writer)
    {
        writer.WriteStartDocument(true);
        writer.WriteStartElement(uo.fmp(1901534128));
        writer.WriteAttributeString(uo.fmp(1901549226), uo.fmp(1901534120), (string)null, uo.fmp(1901531285));
        writer.WriteAttributeString(uo.fmp(1901549226), uo.fmp(1901531148), (string)null, uo.fmp(1901531191));
        writer.WriteAttributeString(uo.fmp(1901549226), uo.fmp(1901535196), (string)null, uo.fmp(1901535178));
        writer.WriteAttributeString(uo.fmp(1901549226), uo.fmp(1901534035), (string)null, uo.fmp(1901534016));
        writer.WriteAttributeString(uo.fmp(1901549226), uo.fmp(1901544249), (string)null, uo.fmp(1901549474));
        // The catalog is fetched once per call, so each write reflects its contents at that time.
        ElementCatalog catalog = this.session.GetItems().ngu();
        writer.WriteElementString(uo.fmp(1901534780), catalog.Kind());
        writer.WriteElementString(uo.fmp(1901534765), catalog.ElementType());
        writer.WriteElementString(uo.fmp(1901534909), catalog.Title());
        writer.WriteElementString(uo.fmp(1901534053), catalog.Prefix());
        writer.WriteElementString(uo.fmp(1901534684), catalog.Unit());
        writer.WriteElementString(uo.fmp(1901533975), catalog.Code());
        // DateTime.MinValue, the default DateTime, marks an unset date. Dates use one fixed
        // pattern under the invariant culture, so the output does not depend on the machine's
        // locale.
        if (catalog.EndDate() > DateTime.MinValue)
        {
            writer.WriteStartElement(uo.fmp(1901533967), (string)null);
            writer.WriteString(catalog.EndDate().ToString(uo.fmp(1901533986), (IFormatProvider)CultureInfo.InvariantCulture));
            writer.WriteEndElement();
        }
        if (catalog.StartDate() > DateTime.MinValue)
        {
            writer.WriteStartElement(uo.fmp(1901534812), (string)null);
            // The start and instant dates carry the same extra attribute; the end date has none.
            writer.WriteAttributeString(uo.fmp(1901533889), (string)null, uo.fmp(1901533902));
            writer.WriteString(catalog.StartDate().ToString(uo.fmp(1901533986), (IFormatProvider)CultureInfo.InvariantCulture));
            writer.WriteEndElement();
        }
        if (catalog.InstantDate() > DateTime.MinValue)
        {
            writer.WriteStartElement(uo.fmp(1901534443), (string)null);
            writer.WriteAttributeString(uo.fmp(1901533889), (string)null, uo.fmp(1901533902));
            writer.WriteString(catalog.InstantDate().ToString(uo.fmp(1901533986), (IFormatProvider)CultureInfo.InvariantCulture));
            writer.WriteEndElement();
        }
        writer.WriteElementString(uo.fmp(1901533925), catalog.Role());
        writer.WriteElementString(uo.fmp(1901533847), catalog.Reference());
        writer.WriteElementString(uo.fmp(1901533834), catalog.Language());
        // A depth of zero is treated as absent and omitted.
        if (catalog.Depth() != 0L)
        {
            writer.WriteElementString(uo.fmp(1901533859), NumberFormatter.eex(catalog.Depth()));
        }
        writer.WriteEndElement();
        writer.WriteEndDocument();
        // Flushing pushes buffered output to the underlying stream without closing it.
        writer.Flush();
    }
}
