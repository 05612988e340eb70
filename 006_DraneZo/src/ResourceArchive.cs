/*
 * Loads and saves a set of content files as one XML document. Both constructors read the entries
 * and then call ResolveEntries, and the file-name constructor closes its file once loading ends.
 * An entry's content is either embedded XML, copied into its content stream as text, or base64
 * data decoded to bytes. OnReadStream writes the entries back out, choosing raw XML or binary
 * output by how each entry's title ends.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;

	   internal sealed class ResourceArchive : FileTree
{
		public ResourceArchive(string fileName)
	   {
	   using (Stream fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
	   {
	   this.Load(fileStream);
	   }
	   }
			 public ResourceArchive(Stream stream)
	   {
			Load(stream);
	   }
	   private void Load(Stream stream)
	   {
			ReadEntries(stream);
			ResolveEntries();
	   }

		private void ReadEntries(Stream stream)
		{
			XmlReaderWrapper reader = new XmlReaderWrapper(stream);
			// Elements whose local name doesn't match are skipped whole. Matching ones become
			// entries, added in document order.
			while (reader.SeekElement(StringDecoder2.GetString(1580670127)))
			{
			   if (reader.GetLocalName() != StringDecoder2.GetString(1580465573))
			   {
				  reader.SkipUntilEnd();
			   }
			   else
			   {
				  ContentFile file = ReadContent(reader);
				  GetEntries().Add(file);
			   }
			}
		}

		private static ContentFile ReadContent(XmlReaderWrapper reader)
	   {
			// Missing name and key attributes default to empty strings.
			string name = reader.GetAttributeOrDefault(StringDecoder2.GetString(1580696750), string.Empty);
			string key = reader.GetAttributeOrDefault(StringDecoder2.GetString(1580448143), string.Empty);
			reader.GetAttributeOrDefault(StringDecoder2.GetString(1580465598), StringDecoder2.GetString(1580465224));
			ContentFile file = new ContentFile(name, key);
			reader.SeekElement(StringDecoder2.GetString(1580465573));
			string kind = reader.GetLocalName();
			// Content of neither kind leaves the stream empty. In every case the position is reset
			// to 0 so later readers start at the beginning.
			if (kind == StringDecoder2.GetString(1580465244))
			{
			  // Flush must come before the position reset, or buffered text would not yet be in
			  // the stream. The writer is not disposed, so the content stream stays open.
			  StreamWriter writer = new StreamWriter(file.GetContentStream());
			  reader.SeekElement(StringDecoder2.GetString(1580465244));
			  writer.Write(reader.ReadOuterXml());
			  writer.Flush();
			}
			else if (kind == StringDecoder2.GetString(1580465234))
			{
			  byte[] data = Convert.FromBase64String(reader.ReadText());
			  file.GetContentStream().Write(data, 0, data.Length);
			}
			file.GetContentStream().Position = 0L;
			return file;
	   }

	   public override void OnReadStream(Stream stream)
	   {
			XmlDocumentWriter2 writer = new XmlDocumentWriter2(stream, true);
			writer.GetWriter().WriteStartDocument(true);
			writer.GetWriter().WriteProcessingInstruction(StringDecoder2.GetString(1580726307), StringDecoder2.GetString(1580465277));
			writer.StartElement(StringDecoder2.GetString(1580465152));
			writer.WriteAttribute(StringDecoder2.GetString(1580465170), StringDecoder2.GetString(1580465186));
			foreach (ContentFile file in GetEntries())
			{
			   // The position is rewound first because earlier reads may have left it at the end.
			   file.GetContentStream().Position = 0L;
			   writer.StartElement(StringDecoder2.GetString(1580465380));
			   writer.WriteAttribute(StringDecoder2.GetString(1580465397), file.GetSourcePath());
			   writer.WriteAttribute(StringDecoder2.GetString(1580465290), file.GetTitle());
			   // Titles without the decoded ending get an extra attribute and are written through
			   // WriteBinary. Titles with that ending are read as text, stripped of every regex
			   // match, and written raw.
			   if (!file.GetTitle().EndsWith(StringDecoder2.GetString(1580712225)))
			   {
				  writer.WriteAttribute(StringDecoder2.GetString(1580465296), StringDecoder2.GetString(1580465224));
				  writer.StartElement(StringDecoder2.GetString(1580465342));
				  writer.WriteBinary(file.GetContentStream());
				  writer.EndElement();
			   }
			   else
			   {
				  string content = new StreamReader(file.GetContentStream()).ReadToEnd();
				  Regex pattern = new Regex(StringDecoder2.GetString(1580465989));
				  content = pattern.Replace(content, string.Empty);
				  writer.StartElement(StringDecoder2.GetString(1580466010));
				  writer.WriteRaw(content);
				  writer.EndElement();
			   }
			   writer.EndElement();
			}
			writer.EndDocument();
	   }
}
