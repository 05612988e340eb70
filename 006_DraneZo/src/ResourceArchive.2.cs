/*
 * Loads archive entries from an XML stream and writes them back in the same general shape. Each
 * entry element becomes an ArchiveEntry2 added through ektu().fyme, with content taken either as
 * inner markup text or as base64 bytes, and its stream is rewound. Load calls ekts only after the
 * whole list is read. Save reverses this: entries whose bjol ends with a given suffix are written
 * as text after a regex cleanup, and the rest as binary content.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;

internal sealed class ResourceArchive : PathResolver
{
	public ResourceArchive(string path)
	{
		// Opened read-only and disposed once loading ends; the entries keep their own copies in
		// their bjon streams.
		Stream stream = new FileStream(path, FileMode.Open, FileAccess.Read);
		try
		{
			Load(stream);
		}
		finally
		{
			((IDisposable)stream)?.Dispose();
		}
	}

	/// <summary>
	/// The caller keeps ownership; this constructor does not dispose the stream.
	/// </summary>
	public ResourceArchive(Stream stream)
	{
		Load(stream);
	}

	private void Load(Stream stream)
	{
		ReadEntries(stream);
		ekts();
	}

	private void ReadEntries(Stream stream)
	{
		XmlReaderWrapper reader = new XmlReaderWrapper(stream);
		while (reader.AdvanceToEnd(StringTable5.Lookup(-844710423)))
		{
			// Elements other than the entry element are skipped whole.
			if (reader.GetLocalName() != StringTable5.Lookup(-844998707))
			{
				reader.SkipCurrentElement();
				continue;
			}
			ArchiveEntry2 entry = ReadEntry(reader);
			ektu().fyme(entry);
		}
	}

	private static ArchiveEntry2 ReadEntry(XmlReaderWrapper reader)
	{
		ArchiveEntry2 entry;
		string text;
		StreamWriter streamWriter;
		byte[] array;
		string value = reader.GetAttributeOrDefault(StringTable5.Lookup(-844749392), string.Empty);
		string value2 = reader.GetAttributeOrDefault(StringTable5.Lookup(-845016320), string.Empty);
		// Read with a default, but its value is not kept.
		reader.GetAttributeOrDefault(StringTable5.Lookup(-844998702), StringTable5.Lookup(-844998688));
		entry = new ArchiveEntry2(value, value2);
		reader.AdvanceToEnd(StringTable5.Lookup(-844998707));
		if ((text = reader.GetLocalName()) != null)
		{
			if (text == StringTable5.Lookup(-844998668))
			{
				// Inner markup is copied as text; Flush pushes it into the entry stream before the
				// rewind below.
				streamWriter = new StreamWriter(entry.bjon());
				reader.AdvanceToEnd(StringTable5.Lookup(-844998668));
				streamWriter.Write(reader.ReadOuterXmlSkippingSpace());
				streamWriter.Flush();
			}
			else if (text == StringTable5.Lookup(-844998778))
			{
				// Otherwise the element text is decoded as base64; malformed text makes Convert
				// throw.
				string text2 = reader.ReadText();
				array = Convert.FromBase64String(text2);
				entry.bjon().Write(array, 0, array.Length);
			}
		}
		// Rewound so the first reader starts at byte 0.
		entry.bjon().Position = 0L;
		return entry;
	}

	public override void Save(Stream stream)
	{
		IContentWriter writer = new IContentWriter(stream, true);
		writer.dmdd().WriteStartDocument(standalone: true);
		writer.dmdd().WriteProcessingInstruction(StringTable5.Lookup(-844736238), StringTable5.Lookup(-844998763));
		writer.dmdg(StringTable5.Lookup(-844998744));
		writer.dmdp(StringTable5.Lookup(-845000634), StringTable5.Lookup(-845000618));
		foreach (ArchiveEntry2 entry in ektu())
		{
			// Rewound because earlier reads may have left the stream at its end.
			entry.bjon().Position = 0L;
			writer.dmdg(StringTable5.Lookup(-845000692));
			writer.dmdp(StringTable5.Lookup(-845000675), entry.bjoj());
			writer.dmdp(StringTable5.Lookup(-845000658), entry.bjol());
			if (entry.bjol().EndsWith(StringTable5.Lookup(-844734444)))
			{
				string text = new StreamReader(entry.bjon()).ReadToEnd();
				// Every match of this pattern is removed from the text before it is written.
				Regex regex = new Regex(StringTable5.Lookup(-845000467));
				text = regex.Replace(text, string.Empty);
				writer.dmdg(StringTable5.Lookup(-845000450));
				writer.dmdj(text);
				writer.dmdh();
			}
			else
			{
				// Binary entries get an extra attribute and their stream written through dmdr.
				writer.dmdp(StringTable5.Lookup(-845000648), StringTable5.Lookup(-844998688));
				writer.dmdg(StringTable5.Lookup(-845000494));
				writer.dmdr(entry.bjon());
				writer.dmdh();
			}
			writer.dmdh();
		}
		writer.dmdf();
	}
}
