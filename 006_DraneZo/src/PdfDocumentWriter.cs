/*
 * Writes a PDF file object by object. The constructor emits the header. Each Open call starts an
 * object at the offset recorded for its name, and the matching Close ends it and clears the
 * open-object name, which is the only check against overlapping objects. Close() finishes the file
 * with the cross-reference table, trailer and startxref. It uses the names saved by OpenGradient
 * and OpenPattern as root and info, so both must be opened before it is called.
 */
using System;
using System.IO;

internal sealed class PdfDocumentWriter : CrossReferenceWriter, Builder2
{
	private string rootName;

	private string infoName;

	private string openObjectName = null;

	public PdfDocumentWriter(Stream stream, string version, LayeredDictionary entries)
		: base(new Emitter3(stream), entries)
	{
		writer.WriteString(StringDecoder2.GetString(1580231395) + version);
		writer.WriteRaw(StringDecoder2.GetString(1580711229));
		// Four bytes above 127 follow the header line, the usual way to mark a PDF file as binary.
		writer.WriteByte(226);
		writer.WriteByte(227);
		writer.WriteByte(207);
		writer.WriteByte(211);
		writer.WriteNewLine();
		writer.WriteNewLine();
	}

	public void Close(string root, string info)
	{
		// The trailer and startxref come after the cross-reference table, followed by the closing
		// marker. The final Flush pushes everything to the stream.
		WriteCrossReferenceTable();
		WriteTrailer(root, info);
		WriteStartXref();
		writer.WriteAscii(StringDecoder2.GetString(1580248340));
		writer.WriteNewLine();
		writer.Flush();
	}

	public void WriteText(string text)
	{
		writer.WriteString(StringDecoder2.GetString(1580287007) + text);
	}

	public void WriteOperator(string name, object[] values)
	{
		BlockWriter2 block = OpenStream(name);
		block.Write(values);
		Close(block);
	}

	public void WriteIntOperator(string name, int value)
	{
		BlockWriter2 block = OpenStream(name);
		block.Write(value);
		Close(block);
	}

	public BlockWriter2 OpenStream(string name)
	{
		// A still-open object only produces a warning on standard error. The new object proceeds
		// anyway and replaces the tracked name.
		bool isOpen = openObjectName != null;
		if (isOpen)
		{
			Console.Error.WriteLine(StringDecoder2.GetString(1580230564) + openObjectName + StringDecoder2.GetString(1580230223));
		}
		openObjectName = StringDecoder2.GetString(1580231415) + name;
		// The name's entry supplies the object number. Its offset is set to the current write
		// position so the cross-reference table can locate the object.
		NamedRange range = GetOrAddEntry(name);
		int start = range.GetStart();
		SetOffset(start, writer.GetPosition());
		BlockWriter2 result = new BlockWriter2(this, writer, start, range.GetLength());
		return result;
	}

	public void Close(BlockWriter2 block)
	{
		block.End();
		openObjectName = null;
	}

	public SectionWriter5 OpenSection(string name)
	{
		BlockWriter2 block = OpenStream(name);
		SectionWriter5 result = block.BeginSection();
		return result;
	}

	public SectionWriter5 CreateSubStream(SectionWriter5 parent)
	{
		// The parent argument is not used, and the new section is not tracked as the open object.
		SectionWriter5 result = new SectionWriter5(this, writer, null);
		return result;
	}

	public void Close(SectionWriter5 section)
	{
		section.Close4();
		openObjectName = null;
	}

	public PdfContentWriter OpenContentWriter(string name)
	{
		PdfContentWriter result = OpenContentWriter(name, null);
		return result;
	}

	public PdfContentWriter OpenContentWriter(string name, string[] filters)
	{
		BlockWriter2 block = OpenStream(name);
		PdfContentWriter content = block.BeginQuery(name, filters);
		// The length is written as a reference to a separate entry named after the stream, because
		// the byte count is only known once the content has been written.
		content.Write(StringDecoder2.GetString(1580350018), GetOrAddEntry(name + StringDecoder2.GetString(1580231297)));
		PdfContentWriter result = content;
		return result;
	}

	public void Close(PdfContentWriter content)
	{
		content.Close4();
		openObjectName = null;
		// After the stream ends, that length entry is written as its own integer object holding
		// the counted bytes.
		WriteIntOperator(content.GetStreamName() + StringDecoder2.GetString(1580231297), content.GetByteCount());
	}

	public void Close()
	{
		Close(rootName, infoName);
	}

	public DocumentInfoWriter2 OpenPattern(string name)
	{
		// Saved as the info entry for the trailer.
		infoName = name;
		BlockWriter2 block = OpenStream(name);
		DocumentInfoWriter2 result = block.BeginTable(this);
		return result;
	}

	public void Close(DocumentInfoWriter2 info)
	{
		info.Close();
		openObjectName = null;
	}

	public SettingsLabelSetter OpenGradient(string name, string parent)
	{
		// Saved as the root entry for the trailer; the parent becomes a reference inside the new
		// object.
		rootName = name;
		BlockWriter2 block = OpenStream(name);
		SettingsLabelSetter result = block.BeginRow(this, GetOrAddEntry(parent));
		return result;
	}

	public void Close(SettingsLabelSetter setter)
	{
		setter.Close();
		openObjectName = null;
	}

	public ItemRecorder OpenShading(string name, string parent)
	{
		BlockWriter2 block = OpenStream(name);
		ItemRecorder result = block.BeginList(this, GetOrAddEntry(parent));
		return result;
	}

	public void Close(ItemRecorder recorder)
	{
		recorder.Close4();
		openObjectName = null;
	}

	public PdfValueWriter OpenFont(string name, string parent)
	{
		BlockWriter2 block = OpenStream(name);
		PdfValueWriter result = block.BeginGroup(this, GetOrAddEntry(parent));
		return result;
	}

	public void Close(PdfValueWriter valueWriter)
	{
		valueWriter.Close();
		openObjectName = null;
	}

	public OptionToggles OpenLink(string name)
	{
		BlockWriter2 block = OpenStream(name);
		OptionToggles result = block.BeginLink(this);
		return result;
	}

	public void Close(OptionToggles toggles)
	{
		toggles.Close();
		openObjectName = null;
	}

	public IndexReporter OpenAnnotation(string name, string first, string second)
	{
		BlockWriter2 block = OpenStream(name);
		IndexReporter result = block.BeginJoin(this, GetOrAddEntry(first), GetOrAddEntry(second));
		return result;
	}

	public void Close(IndexReporter reporter)
	{
		reporter.Close();
		openObjectName = null;
	}

	public TextWriterBase2 OpenWidget(string name, string text, string first, string second, string third)
	{
		BlockWriter2 block = OpenStream(name);
		TextWriterBase2 result = block.BeginInsert(this, GetOrAddEntry(first), text, GetOrAddEntry(second), GetOrAddEntry(third));
		return result;
	}

	public void Close(TextWriterBase2 textWriter)
	{
		textWriter.Close();
		openObjectName = null;
	}
}
