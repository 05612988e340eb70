/*
 * Buffers a content stream in memory and later emits it as a stream object. The Write* helpers
 * forward to a ContentWriter8 that writes into the memory buffer, so all content must be written
 * before Render runs. Render writes the dictionary, picks an optional filter and encoder, copies
 * the buffer through them, and records the bytes written in a separate LevelNode, which it renders
 * right after. Subclasses can add dictionary entries in OnPrepare and change the filter choice in
 * CreateFilter.
 */
using System;
using System.Drawing;
using System.IO;

#nullable enable

internal class ContentStreamWriter4 : ItemBase
{
	private readonly MemoryStream contentStream;

	private readonly ContentWriter8 pdfWriter;

	/// <summary>
	/// Created anew on each Render call and null before the first one. It receives the measured
	/// byte count.
	/// </summary>
	private LevelNode resourceWriter;

	public ContentStreamWriter4(RenderContext4 context) : base(context)
	{
		contentStream = new MemoryStream();
		pdfWriter = new ContentWriter8(contentStream);
	}

	internal Stream GetContentStream()
	{
		ContentStreamWriter4 writer = this;
		
		Stream result = writer.contentStream;
		return result;
	}

	internal ContentWriter8 GetPdfWriter()
	{
		ContentStreamWriter4 writer = this;
		
		ContentWriter8 result = writer.pdfWriter;
		return result;
	}

	internal void WriteText(string text)
	{
		ContentStreamWriter4 writer = this;
		writer.pdfWriter.WriteRaw(text);
	}

	public void WriteOperator(string text)
	{
		ContentStreamWriter4 writer = this;
		writer.pdfWriter.WriteNamedEntry(text);
	}

	internal void WriteOperator(string text, string text2)
	{
		ContentStreamWriter4 writer = this;
		writer.pdfWriter.WriteNamedEntry(text, text2);
	}

	internal void WriteOperator(string text, string text2, string text3)
	{
		ContentStreamWriter4 writer = this;
		writer.pdfWriter.WriteNamedEntry(text, text2, text3);
	}

	internal void WriteTextLine(string text)
	{
		ContentStreamWriter4 writer = this;
		writer.pdfWriter.WriteLine(text);
	}

	internal void WriteTextLine(string text, string text2)
	{
		ContentStreamWriter4 writer = this;
		writer.pdfWriter.WriteRaw(text, text2);
		pdfWriter.WriteNewLine();
	}

	internal void WriteTextLine(string text, string text2, string text3)
	{
		ContentStreamWriter4 writer = this;
		writer.pdfWriter.WriteRaw(text, text2, text3);
		pdfWriter.WriteNewLine();
	}

	internal void WriteText(byte[] array, int offset, int count)
	{
		ContentStreamWriter4 writer = this;
		writer.pdfWriter.WriteBytes(array, offset, count);
	}

	internal void WriteRawByte(byte b)
	{
		ContentStreamWriter4 writer = this;
		writer.pdfWriter.WriteRawByte(b);
	}

	/// <summary>
	/// Writes X, a newline, then Y, with no newline after Y.
	/// </summary>
	internal void WritePoint(PointF point)
	{
		ContentStreamWriter4 writer = this;
		writer.pdfWriter.WriteRaw(point.X);
		writer.pdfWriter.WriteNewLine();
		writer.pdfWriter.WriteRaw(point.Y);
	}

	internal void WriteFloatArray(float[] array)
	{
		ContentStreamWriter4 writer = this;
		writer.pdfWriter.WriteFloatArray(array);
	}

	internal void WriteResource(IPathBuilder4 matrix, string text)
	{
		ContentStreamWriter4 writer = this;
		writer.pdfWriter.WriteMatrix(matrix);
		writer.pdfWriter.WriteNewLine();
		pdfWriter.WriteRaw(text);
		pdfWriter.WriteNewLine();
	}

	internal void WriteNameValue(string text)
	{
		ContentStreamWriter4 writer = this;
		writer.pdfWriter.WriteEscapedString(text);
	}

	public void WriteInteger(int value)
	{
		ContentStreamWriter4 writer = this;
		writer.pdfWriter.WriteUnicodeChar(value);
	}

	/// <summary>
	/// Hook called inside Render after the dictionary is opened and before the reference entry, so
	/// subclasses can add their own entries. It is empty here.
	/// </summary>
	internal virtual void OnPrepare(StreamTableWriter output)
	{
	}

	public override void Render(StreamTableWriter output)
	{
		output.WriteNode(this);
		output.WriteBeginEntry();
		resourceWriter = new LevelNode(layoutHost);
		OnPrepare(output);
		output.WriteNameValue(StringDecoder2.GetString(1580291053), resourceWriter.GetIdentifier());
		StreamFilter5 filter = CreateFilter();
		// The filter writes its own dictionary entries before the dictionary closes.
		if (filter != null)
		{
			filter.Apply(output);
		}
		output.WriteEndArray();
		output.WriteNamedEntry(StringDecoder2.GetString(1580706915));
		Stream stream = output.GetOutputStream();
		StreamEncoder encoder = FindNode();
		// The encoder wraps the output stream and the filter wraps the encoder, so content is
		// filtered first and then encoded.
		if (encoder != null)
		{
			stream = encoder.CreateEncodingStream(stream);
		}
		if (filter != null)
		{
			stream = filter.Filter(stream);
		}
		// Taken from the underlying output stream, so this is its length before the content is written.
		long position = output.GetOutputStream().Length;
		// GetBuffer returns the whole backing array, which can be longer than the data, so the
		// count is bounded by Length.
		stream.Write(contentStream.GetBuffer(), 0, (int)contentStream.Length);
		stream.Flush();
		// Only the wrapper streams are disposed, which lets them write any trailing bytes. The
		// shared output stream stays open.
		if (stream != output.GetOutputStream())
		{
			stream.Dispose();
		}
		// num counts the bytes the content added and num2 the bytes WriteEndEntry added. For
		// example, 320 filtered bytes plus 2 from the end entry would set the level to 322.
		long num = output.GetOutputStream().Length - position;
		long length = output.GetOutputStream().Length;
		output.WriteEndEntry();
		long num2 = output.GetOutputStream().Length - length;
		output.WriteRaw(StringDecoder2.GetString(1580250200));
		output.WriteEnd();
		resourceWriter.SetLevel((int)(num + num2));
		resourceWriter.Render(output);
	}

	internal void Reset()
	{
		ContentStreamWriter4 writer = this;
		// Length is cut to zero first because a MemoryStream throws if Capacity is set below
		// Length. Together the two steps release the buffer.
		writer.contentStream.SetLength(0L);
		writer.contentStream.Capacity = 0;
	}

	internal virtual StreamFilter5 CreateFilter()
	{
		ContentStreamWriter4 writer = this;
		// No filter is used when the host reports enabled or when the content is under 200 bytes.
		// For example, 150 bytes gives null whatever the compression kind.
		if (writer.layoutHost.IsEnabled())
		{
			return null;
		}
		if (writer.contentStream.Length < 200L)
		{
			return null;
		}
		switch (writer.layoutHost.GetHost().GetCompressionKind())
		{
		case AlignmentKind5.Configured:
			return new StreamFilter(writer.layoutHost.GetTertiaryConfig());
		case AlignmentKind5.Deflate:
			return new DeflateCompressionFormat();
		case AlignmentKind5.None:
			return null;
		case AlignmentKind5.Standard:
			return new StreamFilter4();
		default:
			// Any compression kind not listed here throws, so a new kind must be added to this
			// switch.
			throw new InvalidOperationException(StringDecoder2.GetString(1580250216));
		}
	}

	/// <summary>
	/// Returns null until Render has run.
	/// </summary>
	protected LevelNode GetResourceWriter()
	{
		ContentStreamWriter4 writer = this;
		
		LevelNode result = writer.resourceWriter;
		return result;
	}
}
