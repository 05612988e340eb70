/*
 * Builds a binary blob in memory: a 12-byte header of three uint fields, then tagged records, each
 * led by its tag and its total length. All records go into one shared stream, through a binary
 * writer or, for strings, a UTF-8 text writer that emits no byte-order mark. Finish aligns the
 * stream, patches the header with the final length and record count, and freezes the builder,
 * after which every Add method silently does nothing.
 */
using System;
using Aspose.Cells.Charts;
using Aspose.Cells.Drawing;
using Aspose.Cells;
using System.Runtime.CompilerServices;
using System.IO;
using System.Text;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics;

internal sealed class ContentBuilder : IDisposable
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private readonly MemoryStream stream;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private readonly BigEndianWriter writer;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private readonly StreamWriter textWriter;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private Triple header;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private bool finished;

	public ContentBuilder()
	{
		stream = CellsHelper.CustomImplementationFactory.CreateMemoryStream();
		writer = new BigEndianWriter((Stream)stream);
		textWriter = new StreamWriter((Stream)stream, (Encoding)new UTF8Encoding(encoderShouldEmitUTF8Identifier: false));
		WriteHeader();
	}

	/// <summary>
	/// Middle starts at 12, the header's own size, and High counts records; Finish rewrites both at
	/// offset 4, leaving Low untouched.
	/// </summary>
	private void WriteHeader()
	{
		header = default(Triple);
		header.Low = 1163416648u;
		header.Middle = 12u;
		header.High = 0u;
		writer.WriteUInt32(header.Low);
		writer.WriteUInt32(header.Middle);
		writer.WriteUInt32(header.High);
	}

	/// <summary>
	/// Calling Finish again returns the same stream without rewriting anything; the first call
	/// leaves the stream rewound to position 0.
	/// </summary>
	public MemoryStream Finish()
	{
		if (finished)
		{
			return stream;
		}
		writer.Flush();
		BinaryHelper2.AlignStream((Stream)stream);
		header.Middle = (uint)stream.Length;
		stream.Position = 4L;
		writer.WriteUInt32(header.Middle);
		writer.WriteUInt32(header.High);
		writer.Flush();
		stream.Position = 0L;
		finished = true;
		return stream;
	}

	/// <summary>
	/// An integer record is always 12 bytes: the tag, a length of 12 that includes the tag and
	/// length fields, then the value.
	/// </summary>
	public void AddIntegerRecord(RecordTag c, uint e)
	{
		if (!finished)
		{
			writer.WriteUInt32((uint)c);
			writer.WriteUInt32(12u);
			writer.WriteUInt32(e);
			header.High++;
		}
	}

	public void AddStringRecord(RecordTag c, string e)
	{
		if (!finished)
		{
			writer.WriteUInt32((uint)c);
			writer.WriteUInt32(0u);
			writer.Flush();
			// A zero length is written first and patched here once the UTF-8 byte count is known;
			// the flushes make Position include every byte written by both writers. For "abc" the
			// patched length is 8 + 3 = 11, written 4 bytes before the text, then Position returns
			// to the end.
			long position = stream.Position;
			textWriter.Write(e);
			textWriter.Flush();
			long position2 = stream.Position;
			stream.Position = position - 4;
			writer.WriteUInt32((uint)(8 + position2 - position));
			writer.Flush();
			stream.Position = position2;
			header.High++;
		}
	}

	public void AddBytesRecord(RecordTag c, byte[] e)
	{
		if (!finished)
		{
			writer.WriteUInt32((uint)c);
			// The length counts the 8 bytes of tag and length plus the payload, so a 5-byte array
			// gives 13.
			writer.WriteUInt32((uint)(8 + e.Length));
			writer.WriteBytes(e, 0, e.Length);
			header.High++;
		}
	}

	public void Dispose()
	{
		stream.Dispose();
		textWriter.Dispose();
	}
}
