/*
 * Static helpers that read an XML stream's declared encoding and create XmlTokenReader and
 * XmlStreamWriter instances over streams, files and zip entries. Before any writer writes into a
 * new entry, the entry's time fields are set to WorkbookConstants.DosEpoch1980.
 */
using System.IO;
using System.Text;

internal sealed class StreamHelper
{
	private StreamHelper()
	{
	}

	internal static Encoding DetectEncoding(Stream stream)
	{
		// The StreamReader reads ahead from the stream and is never disposed, so a caller that
		// parses afterwards must reposition the stream itself.
		StreamReader streamReader = new StreamReader(stream);
		char[] array = new char[60];
		int num2;
		string text;
		int num = streamReader.Read(array, 0, array.Length);
		// Only input that begins with "<?" is searched; all other input, and any marker missing
		// from the first 60 characters, falls back to UTF-8.
		if (array[0] == '<' && array[1] == '?')
		{
			text = new string(array, 0, num);
			string text2 = StringTable.xjd(-300973977);
			num2 = text.IndexOf(text2);
			if (num2 != -1)
			{
				num2 += text2.Length;
				// Expects the encoding value to be closed by a double quote inside the same 60
				// characters; otherwise UTF-8 is used.
				int num3 = text.IndexOf('"', num2);
				if (num3 != -1)
				{
					// The text between the marker and the quote is passed as a name to
					// Encoding.GetEncoding, which throws for names it does not recognise.
					return Encoding.GetEncoding(new string(array, num2, num3 - num2));
				}
			}
		}
		return Encoding.UTF8;
	}

	public static XmlStreamWriter CreateWriter(Stream stream, Encoding encode)
	{
		// Line breaks use a StringTable entry instead of Environment.NewLine.
		return new XmlStreamWriter(new StreamWriter(stream, encode)
		{
			NewLine = StringTable.xjd(-301352363)
		});
	}

	public static XmlTokenReader OpenReader(Stream stream, Encoding encode)
	{
		return new XmlTokenReader(stream, encode);
	}

	public static XmlTokenReader OpenReader(Stream stream)
	{
		return new XmlTokenReader(stream);
	}

	public static XmlTokenReader OpenFile(string filePath, bool keepOpen)
	{
		return new XmlTokenReader(filePath, keepOpen);
	}

	public static XmlTokenReader OpenEntry(ZipArchive fileSource, string filePath, bool escapeDecoding)
	{
		ArchiveEntry entry = fileSource.GetEntry(filePath);
		// A missing entry, or one whose vrg() is 0, returns null instead of a reader.
		if (entry == null || entry.vrg() == 0L)
		{
			return null;
		}
		XmlTokenReader reader = new XmlTokenReader(fileSource.OpenEntryStream(entry));
		if (reader != null)
		{
			reader.SetEscapeDecoding(escapeDecoding);
		}
		return reader;
	}

	public static XmlTokenReader OpenEntry(ZipArchive fileSource, string filePath)
	{
		ArchiveEntry entry = fileSource.GetEntry(filePath);
		if (entry == null)
		{
			return null;
		}
		// Unlike the overload above, this one uses HtmlTextReader, always turns on escape decoding
		// and does not check vrg().
		XmlTokenReader xmlStream = new HtmlTextReader(fileSource.OpenEntryStream(entry));
		if (xmlStream != null)
		{
			xmlStream.SetEscapeDecoding(true);
		}
		return xmlStream;
	}

	public static ArchiveEntry CreateEntry(string filePath, ArchiveEntryStream outputSource)
	{
		ArchiveEntry entry = outputSource.CreateEntry(filePath);
		entry.vqt(WorkbookConstants.DosEpoch1980);
		entry.vqr(WorkbookConstants.DosEpoch1980, WorkbookConstants.DosEpoch1980, WorkbookConstants.DosEpoch1980);
		return entry;
	}

	public static XmlStreamWriter CreateEntryWriter(string filePath, ArchiveEntryStream outputSource, bool ooxmlMode)
	{
		// The entry is created first so that the writer over outputSource writes into it; the text
		// is UTF-8 without a byte-order mark.
		CreateEntry(filePath, outputSource);
		XmlStreamWriter writer = new XmlStreamWriter(outputSource, new UTF8Encoding(false));
		writer.SetOoxmlMode(ooxmlMode);
		return writer;
	}

	public static XmlStreamWriter CreateEntryWriter(string filePath, ArchiveEntryStream outputSource, bool ooxmlMode, string catalogPath)
	{
		CreateEntry(filePath, outputSource);
		XmlStreamWriter writer = new XmlStreamWriter(outputSource, new UTF8Encoding(false));
		writer.SetOoxmlMode(ooxmlMode);
		return writer;
	}

	public static XmlStreamWriter CreateWriter(Stream stream, bool ooxmlMode)
	{
		XmlStreamWriter writer = new XmlStreamWriter(stream, new UTF8Encoding(false));
		writer.SetOoxmlMode(ooxmlMode);
		return writer;
	}
}
