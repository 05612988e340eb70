/*
 * Builds an extended-properties XML text from a RecordInfo and writes it to the owner, between the
 * start and end of a record header whose end is marked EntryFlag2.DocumentProperties.
 */
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;

internal sealed class DocumentPropertiesExporter : DocumentWrapper
{
	public DocumentPropertiesExporter(PageWriter2 writer) : base(writer)
	{
	}

	public void WriteDocumentProperties(RecordInfo info)
	{
		RecordHeaderWriter headerWriter = new RecordHeaderWriter(this.GetWrapped());
		// The XML body goes between WriteStart and WriteEnd of the same header writer.
		headerWriter.WriteStart();
		this.GetOwner().Write(BuildPropertiesXml(info));
		headerWriter.WriteEnd(EntryFlag2.DocumentProperties);
	}

	private static string BuildPropertiesXml(RecordInfo info)
	{
		string text;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			// Created without a byte-order mark, so its preamble is empty.
			UTF8Encoding uTF8Encoding = new UTF8Encoding(false);
			XmlDocumentWriter xml = new XmlDocumentWriter(memoryStream, uTF8Encoding, false);
			xml.StartElement("Properties");
			xml.WriteNamedAttribute("xmlns", "http://schemas.openxmlformats.org/officeDocument/2006/extended-properties");
			xml.StartElement("Application");
			xml.WriteNamedAttribute("AppVersion", string.Empty);
			xml.WriteNamedAttribute("Template", "VisioDocument");
			xml.WriteElement(StringTable.GetString2(-231356961), StringTable.GetString2(-231347337));
			xml.WriteElement("Manager", info.GetAuthor());
			xml.WriteElement("Company", info.GetCategory());
			xml.WriteElement("HyperlinkBase", info.GetTitle());
			xml.WriteElement("Category", info.GetCompany());
			// ToShortDateString formats with the current culture, so this text depends on the
			// machine's settings.
			xml.WriteElement("TotalTime", info.GetModified().ToShortDateString());
			xml.EndElement();
			xml.CloseDocument();
			// GetBuffer exposes the whole backing array, so only the first Length bytes are
			// decoded.
			text = uTF8Encoding.GetString(memoryStream.GetBuffer(), 0, (int)memoryStream.Length);
		}
		return text;
	}
}
