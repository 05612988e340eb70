/*
 * Writes a standalone XML document whose single root element describes the item catalog of the
 * builder's model. The root gets two fixed attributes, followed by child elements. Some of them
 * are written every time, and several numeric ones only when positive. Each number passes through
 * NumberFormatter.eex.
 */
using System;
using System.Text.RegularExpressions;
using System.Xml;

internal sealed class ReportXmlWriter2
{
	private DocumentSession session;

	private ManifestBuilder builder;

	internal ReportXmlWriter2(ManifestBuilder builder)
	{
		// The session is read from builder.model once, at construction.
		this.session = builder.model;
		this.builder = builder;
	}

	internal void WriteDocument(XmlTextWriter writer)
	{
		// The true argument writes standalone="yes" in the XML declaration.
		writer.WriteStartDocument(true);
		writer.WriteStartElement(StringTable2.fmp(1901534377));
		writer.WriteAttributeString(StringTable2.fmp(1901549226), null, StringTable2.fmp(1901534296));
		writer.WriteAttributeString(StringTable2.fmp(1901549226), StringTable2.fmp(1901534216), null, StringTable2.fmp(1901534259));
		ElementCatalog catalog = this.session.GetItems().ngu();
		writer.WriteElementString(StringTable2.fmp(1901534204), catalog.Name());
		writer.WriteElementString(StringTable2.fmp(1901534190), NumberFormatter.eex(catalog.Level()));
		writer.WriteElementString(StringTable2.fmp(1901543686), catalog.Group());
		writer.WriteElementString(StringTable2.fmp(1901547449), catalog.Definition());
		writer.WriteElementString(StringTable2.fmp(1901547431), catalog.Authority());
		if (catalog.Order() > 0)
		{
			writer.WriteElementString(StringTable2.fmp(1901543562), NumberFormatter.eex(catalog.Order()));
		}
		if (catalog.Digits() > 0)
		{
			writer.WriteElementString(StringTable2.fmp(1901543606), NumberFormatter.eex(catalog.Digits()));
		}
		if (catalog.Scale() > 0)
		{
			writer.WriteElementString(StringTable2.fmp(1901543586), NumberFormatter.eex(catalog.Scale()));
		}
		if (catalog.Sequence() > 0)
		{
			writer.WriteElementString(StringTable2.fmp(1901543464), NumberFormatter.eex(catalog.Sequence()));
		}
		if (catalog.Width() > 0)
		{
			writer.WriteElementString(StringTable2.fmp(1901547476), NumberFormatter.eex(catalog.Width()));
		}
		if (catalog.Weight() > 0.0)
		{
			// Weight is multiplied by 60 and truncated toward zero, e.g. 1.5 becomes 90 and 0.01
			// becomes 0, which is still written.
			writer.WriteElementString(StringTable2.fmp(1901534080), NumberFormatter.eex((int)(catalog.Weight() * 60.0)));
		}
		if (catalog.Decimals() > 0)
		{
			writer.WriteElementString(StringTable2.fmp(1901547389), NumberFormatter.eex(catalog.Decimals()));
		}
		// Written only when the catalog contains this key and its Uri is not the empty string.
		if (catalog.Contains(StringTable2.fmp(1901547349)) && catalog.Uri() != string.Empty)
		{
			writer.WriteElementString(StringTable2.fmp(1901547349), catalog.Uri());
		}
		writer.WriteEndElement();
		writer.WriteEndDocument();
		// Flushes but leaves the writer open; the caller owns it.
		writer.Flush();
	}
}
