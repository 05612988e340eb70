/*
 * Collects a block's content in memory through a NumberFormatter and, when written, emits it as a
 * dictionary followed by the buffered bytes. Subclasses fill the buffer with the Write helpers
 * beforehand and add dictionary entries in WriteBody. Write picks an optional compression filter
 * from the sheet's settings and the buffer size, and passes the bytes through that filter and the
 * block's encoder. Only then is the stored length known, so it is saved in an IndexedRecord
 * written after the stream.
 */
using System;
using System.Drawing;
using System.IO;

internal class MaskEncoder : SectionNode
{
	/// <summary>
	/// Every write helper appends here through formatter; only Write copies the contents out.
	/// </summary>
	private readonly MemoryStream stream;

	private readonly NumberFormatter formatter;

	/// <summary>
	/// Null until Write runs; it is created before WriteBody, so GetHeader can be used from there.
	/// </summary>
	private IndexedRecord indexRecord;

	public MaskEncoder(BlockContext context)
		: base(context)
	{
		stream = new MemoryStream();
		formatter = new NumberFormatter(stream);
	}

	internal Stream GetStream()
	{
		return stream;
	}

	internal NumberFormatter GetWriter()
	{
		return formatter;
	}

	internal void WriteString(string text)
	{
		formatter.Write(text);
	}

	public void WriteLine(string text)
	{
		formatter.WriteLineText(text);
	}

	internal void WriteKeyValue(string tag, string text)
	{
		formatter.WriteLineFormat(tag, text);
	}

	internal void WriteThreeStrings(string tag, string text, string text1)
	{
		formatter.WriteLineFormat(tag, text, text1);
	}

	internal void WriteRaw(string tag)
	{
		formatter.WriteLine(tag);
	}

	internal void WriteLineKeyValue(string tag, string text)
	{
		formatter.WriteFormat(tag, text);
		formatter.WriteNewLine();
	}

	internal void WriteLineThreeStrings(string tag, string text, string text1)
	{
		formatter.WriteFormat(tag, text, text1);
		formatter.WriteNewLine();
	}

	internal void WriteBytes(byte[] buffer, int offset, int count)
	{
		formatter.WriteBytes(buffer, offset, count);
	}

	internal void WriteByte(byte value)
	{
		formatter.WriteByte(value);
	}

	/// <summary>
	/// X and Y go on separate lines, with no newline after Y.
	/// </summary>
	internal void WritePoint(PointF value)
	{
		formatter.WriteFloat(value.X);
		formatter.WriteNewLine();
		formatter.WriteFloat(value.Y);
	}

	internal void WriteFloats(float[] values)
	{
		formatter.WriteFloatArray(values);
	}

	internal void WriteTypedString(TransformMatrix type, string value)
	{
		formatter.WriteQuad(type);
		formatter.WriteNewLine();
		formatter.Write(value);
		formatter.WriteNewLine();
	}

	internal void WriteName(string value)
	{
		formatter.WriteEscapedString(value);
	}

	public void WriteInt(int value)
	{
		formatter.WriteInt16(value);
	}

	[ConditionalWrite(true)]
	internal virtual void WriteBody(StringTableWriter context)
	{
	}

	[ConditionalWrite(true)]
	public override void Write(StringTableWriter context)
	{
		context.AddEntry(this);
		context.BeginDictionary();
		indexRecord = new IndexedRecord(sheet);
		WriteBody(context);
		// The dictionary refers to the length by the record's key now, because the value is only
		// filled in at the end.
		context.WriteToken(StringTable.GetString2(-231354620), indexRecord.GetIndexKey());
		StreamFilter filter = CreateCompressor();
		if (filter != null)
		{
			filter.Apply(context);
		}
		context.EndDictionary();
		context.WriteToken(StringTable.GetString2(-231416059));
		Stream output = context.OpenStream();
		ByteEncoder encoder = GetRow();
		if (encoder != null)
		{
			output = encoder.CreateWriter(output);
		}
		// Writes go to the filter first, and its output passes through the encoder into the
		// context stream.
		if (filter != null)
		{
			output = filter.Apply(output);
		}
		long length = output.Length;
		// GetBuffer with stream.Length copies only the bytes actually written, not the spare
		// capacity.
		output.Write(stream.GetBuffer(), 0, (int)stream.Length);
		// Measured from output.Length after filtering and encoding, so it can differ from the
		// buffered size.
		long written = output.Length - length;
		context.WriteToken();
		context.OpenStream(StringTable.GetString2(-231343542));
		context.WriteEnd();
		indexRecord.SetIndex((int)written);
		indexRecord.Write(context);
	}

	internal virtual StreamFilter CreateCompressor()
	{
		if (sheet.IsCompressionDisabled())
		{
			return null;
		}
		// Content under 200 bytes is left unfiltered; a 150-byte buffer, for example, gets no
		// filter.
		if (stream.Length < 200)
		{
			return null;
		}
		switch (sheet.GetSettings().GetExportFormat())
		{
		case ExportFormat.Compressed:
			return new CompressedStreamFilter();
		case ExportFormat.Transform:
			return new CompressionTransform();
		case ExportFormat.None:
			return null;
		case ExportFormat.Package:
			return new PackageWriterFilter();
		default:
			// An export format outside the four handled cases throws.
			throw new InvalidOperationException(StringTable.GetString2(-231343526));
		}
	}

	protected IndexedRecord GetHeader()
	{
		return indexRecord;
	}
}
