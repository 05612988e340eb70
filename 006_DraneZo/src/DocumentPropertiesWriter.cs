using System;
using System.IO;
using System.Text;

internal sealed class DocumentPropertiesWriter : SessionHolder
{
	public void WriteDocumentProperties(RecordMetadata metadata)
	{
		SizeFieldWriter sizeWriter = new SizeFieldWriter(GetInner());
		// The placeholder must come before the content, and PatchLength runs only after the XML
		// has been written.
		sizeWriter.WritePlaceholder();
		BitWriter5 writer = GetSnapshot();
		writer.WriteString(BuildPropertiesXml(metadata));
		sizeWriter.PatchLength(ContentType2.DocumentProperties);
	}

	private static string BuildPropertiesXml(RecordMetadata metadata)
	{
		MemoryStream memoryStream = new MemoryStream();
		try
		{
			// This encoding emits no byte-order mark, and the same instance later decodes the
			// buffer back to a string.
			Encoding encoding = new UTF8Encoding(false);
			SafeXmlWriter writer = new SafeXmlWriter(memoryStream, encoding, false);
			writer.StartDocument(StringDecoder2.GetString(1580247911));
			writer.WriteAttributeString(StringDecoder2.GetString(1581222221), StringDecoder2.GetString(1581220784));
			writer.StartElement(StringDecoder2.GetString(1580248722));
			writer.WriteAttributeString(StringDecoder2.GetString(1580884434), string.Empty);
			writer.WriteAttributeString(StringDecoder2.GetString(1580462843), StringDecoder2.GetString(1580884450));
			writer.WriteElementString(StringDecoder2.GetString(1580247549), StringDecoder2.GetString(1580285063));
			writer.WriteElementString(StringDecoder2.GetString(1580465516), metadata.GetAuthor());
			writer.WriteElementString(StringDecoder2.GetString(1580465449), metadata.GetUrl());
			writer.WriteElementString(StringDecoder2.GetString(1580884376), metadata.GetName());
			writer.WriteElementString(StringDecoder2.GetString(1580465420), metadata.GetCopyright());
			// ToShortDateString uses the current culture, so this element's text format depends on
			// the machine's settings.
			DateTime modified = metadata.GetModified();
			writer.WriteElementString(StringDecoder2.GetString(1580884389), modified.ToShortDateString());
			writer.EndElement();
			writer.EndDocument();
			// GetBuffer returns the whole internal array, which can be longer than the data, so
			// only Length bytes are decoded.
			return encoding.GetString(memoryStream.GetBuffer(), 0, (int)memoryStream.Length);
		}
		finally
		{
			((IDisposable)memoryStream).Dispose();
		}
	}
}
