/*
 * Loads a set of resource entries from an XML stream or file and writes them back out as an XML
 * document. Construction reads everything at once: ReadAssets walks the matching elements, builds
 * one ResourceEntry5 per element through ReadFuzAsset and adds it to the item collection, and only
 * then does ProcessItems run. Save and its asynchronous counterpart emit the same layout: a
 * declaration, a processing instruction, a root element with one attribute, then one element per
 * entry. An entry's content is written either as filtered raw markup or as binary, depending on
 * its name's suffix.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Threading;


internal sealed class XmlExporter : ResourceTree
{
	public XmlExporter(string fileName) 
	{
		// The file is opened read-only and closed as soon as reading ends, while the stream
		// constructor leaves closing to its caller.
		using (Stream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
		{
			ReadFrom(stream);
		}
	}

	public XmlExporter(Stream baseStream)
	{
		ReadFrom(baseStream);
	}

	private void ReadFrom(Stream baseStream)
	{
		// ProcessItems must come second, so it sees every entry already in the collection.
		ReadAssets(baseStream);
		ProcessItems();
	}

	private void ReadAssets(Stream baseStream)
	{
		XmlCursor reader = new XmlCursor(baseStream);
		while (reader.FindElement(StringDecoder2.GetString(1580670127)))
		{
			// A matched element with a different local name is skipped whole, so none of its
			// children are read as entries.
			if (reader.GetLocalName() != StringDecoder2.GetString(1580465573))
			{
				reader.SkipElement();
				continue;
			}
			ResourceEntry5 asset = ReadFuzAsset(reader);
			GetItems().flfv(asset);
		}
	}

	private static ResourceEntry5 ReadFuzAsset(XmlCursor reader)
	{
		// Missing attributes fall back to empty strings, so an entry is still built when the
		// element lacks them.
		string filesubtype = reader.GetAttributeValue(StringDecoder2.GetString(1580696750), string.Empty);
		string eembedType = reader.GetAttributeValue(StringDecoder2.GetString(1580448143), string.Empty);

		reader.GetAttributeValue(StringDecoder2.GetString(1580465598), StringDecoder2.GetString(1580465224));
		ResourceEntry5 asset = new ResourceEntry5(filesubtype, eembedType);
		reader.FindElement(StringDecoder2.GetString(1580465573));
		string localName = reader.GetLocalName();
		// The child's local name picks the content kind: one copies the nested XML verbatim as
		// text, the other decodes base64 text into bytes, and any other name leaves the entry's
		// stream empty.
		if (localName == StringDecoder2.GetString(1580465244))
		{
			StreamWriter writer = new StreamWriter(asset.OpenStream());
			reader.FindElement(StringDecoder2.GetString(1580465244));
			writer.Write(reader.ReadOuterXmlAndAdvance());
			// The writer is never disposed, so without this flush the buffered characters would
			// not reach the entry's stream.
			writer.Flush();
		}
		else if (localName == StringDecoder2.GetString(1580465234))
		{
			byte[] content = Convert.FromBase64String(reader.ReadText());
			asset.OpenStream().Write(content, 0, content.Length);
		}
		// Rewinds so the next reader of the entry starts at its first byte.
		asset.OpenStream().Position = 0;
		return asset;
	}

	public override void Save(Stream stream)
	{
		SafeXmlWriter writer = new SafeXmlWriter(stream, true);
		writer.GetWriter().WriteStartDocument(true);
		writer.GetWriter().WriteProcessingInstruction(StringDecoder2.GetString(1580726307), StringDecoder2.GetString(1580465277));
		writer.StartElement(StringDecoder2.GetString(1580465152));
		writer.WriteAttributeString(StringDecoder2.GetString(1580465170), StringDecoder2.GetString(1580465186));
		foreach (ResourceEntry5 att in GetItems())
		{
			// Rewinds first, because earlier reads or writes may have left the entry's stream at
			// its end.
			att.OpenStream().Position = 0;
			writer.StartElement(StringDecoder2.GetString(1580465380));
			writer.WriteAttributeString(StringDecoder2.GetString(1580465397), att.GetArchivePath());
			writer.WriteAttributeString(StringDecoder2.GetString(1580465290), att.GetName());

			// Entries whose name has this suffix are emitted as text with every regex match
			// removed. WriteRaw adds that text without escaping, so it must already be well-formed
			// markup.
			if (att.GetName().EndsWith(StringDecoder2.GetString(1580712225)))
			{
				string content = new StreamReader(att.OpenStream()).ReadToEnd();
				Regex regexp = new Regex(StringDecoder2.GetString(1580465989));
				content = regexp.Replace(content, string.Empty);
				writer.StartElement(StringDecoder2.GetString(1580466010));
				writer.WriteRaw(content);
				writer.EndElement();
			}
			else
			{
				// All other entries get an extra attribute, and their bytes go through WriteBinary
				// inside a child element.
				writer.WriteAttributeString(StringDecoder2.GetString(1580465296), StringDecoder2.GetString(1580465224));
				writer.StartElement(StringDecoder2.GetString(1580465342));
				writer.WriteBinary(att.OpenStream());
				writer.EndElement();
			}

			// Closes the per-entry element opened at the top of the loop.
			writer.EndElement();
		}
		writer.EndDocument();
	}

	/// <summary>
	/// Follows Save step for step, using asynchronous writes. The token is checked only once,
	/// before any output is written.
	/// </summary>
	public override async Task __n4b35eb3cadff9ff8c9616fb0(Stream stream, CancellationToken token)
	{
		token.ThrowIfCancellationRequested();
		SafeXmlWriter writer = new SafeXmlWriter(stream, true);
		await writer.GetWriter().WriteStartDocumentAsync(true).ConfigureAwait(false);
		await writer.GetWriter().WriteProcessingInstructionAsync(StringDecoder2.GetString(1580726307), StringDecoder2.GetString(1580465277)).ConfigureAwait(false);
		await writer.StartElementAsync(StringDecoder2.GetString(1580465152)).ConfigureAwait(false);

		await writer.WriteAttributeStringAsync(StringDecoder2.GetString(1580465170), StringDecoder2.GetString(1580465186)).ConfigureAwait(false);
		foreach (ResourceEntry5 att in GetItems())
		{
			att.OpenStream().Position = 0;
			await writer.StartElementAsync(StringDecoder2.GetString(1580465380)).ConfigureAwait(false);

			await writer.WriteAttributeStringAsync(StringDecoder2.GetString(1580465397), att.GetArchivePath()).ConfigureAwait(false);
			await writer.WriteAttributeStringAsync(StringDecoder2.GetString(1580465290), att.GetName()).ConfigureAwait(false); 

			if (att.GetName().EndsWith(StringDecoder2.GetString(1580712225)))
			{
				// Reading the entry text and applying the regex still happen synchronously; only
				// the writer calls are awaited.
				string content = new StreamReader(att.OpenStream()).ReadToEnd();
				Regex regexp = new Regex(StringDecoder2.GetString(1580465989));
				content = regexp.Replace(content, string.Empty);
				await writer.StartElementAsync(StringDecoder2.GetString(1580466010)).ConfigureAwait(false);
				await writer.WriteRawAsync(content).ConfigureAwait(false);
				await writer.EndElementAsync().ConfigureAwait(false);
			}
			else
			{
				await writer.WriteAttributeStringAsync(StringDecoder2.GetString(1580465296), StringDecoder2.GetString(1580465224)).ConfigureAwait(false);
				await writer.StartElementAsync(StringDecoder2.GetString(1580465342)).ConfigureAwait(false);
				await writer.WriteBinaryAsync(att.OpenStream()).ConfigureAwait(false);
				await writer.EndElementAsync().ConfigureAwait(false);
			}

			await writer.EndElementAsync().ConfigureAwait(false);
		}
		await writer.EndDocumentAsync().ConfigureAwait(false);
	}
}
