/*
 * Writes two values per Span record into a series of memory streams. Each stream starts with a
 * header whose field at offset 8 is its record count. AddRecord opens streams on demand through
 * EnsureSegment and starts a new one when the current stream reaches maxRecordsPerSegment.
 * CloseSegment patches the count and files the stream. Finish closes the last stream after
 * appending firstBuffer and secondBuffer. Dispose releases every filed stream and any open one.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

internal sealed class SegmentedStreamWriter : IDisposable
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private readonly List<MemoryStream> segments = new List<MemoryStream>();

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private MemoryStream currentStream;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private readonly uint maxRecordsPerSegment;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private BigEndianWriter writer;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private kek header;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private byte[] firstBuffer;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private byte[] secondBuffer;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private List<Span> records = new List<Span>();

	public SegmentedStreamWriter(uint c)
	{
		this.maxRecordsPerSegment = c;
		this.header = new kek();
	}

	public System.Collections.Generic.List<System.IO.MemoryStream> Finish()
	{
		bool flag = this.currentStream == null;
		System.Collections.Generic.List<System.IO.MemoryStream> result;
		if (flag)
		{
			result = this.segments;
		}
		else
		{
			this.writer.borw();
			// Only the header and records are copied: 12 bytes plus 8 per record, so 5 records
			// copy 52 bytes. firstBuffer is appended after them only when there is at least one
			// record, and secondBuffer only when there are at least two.
			uint num = 12u + this.header.bxqp * 8u;
			byte[] array = new byte[num];
			this.currentStream.Position = 0L;
			this.currentStream.Read(array, 0, (int)num);
			MemoryStream memoryStream = Aspose.Cells.CellsHelper.CustomImplementationFactory.CreateMemoryStream();
			memoryStream.Write(array, 0, (int)num);
			bool flag2 = this.records.Count > 0 && this.firstBuffer != null && this.firstBuffer.Length != 0;
			if (flag2)
			{
				memoryStream.Write(this.firstBuffer, 0, this.firstBuffer.Length);
			}
			bool flag3 = this.records.Count > 1 && this.secondBuffer != null && this.secondBuffer.Length != 0;
			if (flag3)
			{
				memoryStream.Write(this.secondBuffer, 0, this.secondBuffer.Length);
			}
			this.currentStream.Dispose();
			this.currentStream = memoryStream;
			this.writer = new BigEndianWriter(this.currentStream);
			// The rebuilt stream goes through CloseSegment like any other, so its count is patched
			// and it joins the segments list.
			this.CloseSegment();
			result = this.segments;
		}
		return result;
	}

	public void AppendBuffers(byte[] c, byte[] e)
	{
	}

	public void AddRecord(Span c)
	{
		this.EnsureSegment();
		this.writer.borw(c.mti);
		this.writer.borw(c.mtj);
		this.header.bxqp += 1u;
		this.records.Add(c);
	}

	private void EnsureSegment()
	{
		// With a positive limit, a full stream is filed before the next record is written. The
		// count resets only when a new stream opens below.
		bool flag = this.header.bxqp == this.maxRecordsPerSegment;
		if (flag)
		{
			this.CloseSegment();
		}
        bool flag2 = this.currentStream == null;
		if (flag2)
		{
            this.currentStream = Aspose.Cells.CellsHelper.CustomImplementationFactory.CreateMemoryStream();
			this.writer = new BigEndianWriter(this.currentStream);
			this.header.bxqn = 1178882900u;
			this.header.bxqo = 12u;
			this.header.bxqp = 0u;
			this.writer.borw(this.header.bxqn);
			this.writer.borw(this.header.bxqo);
			this.writer.borw(0u);
			this.writer.borw();
		}
	}

	private void CloseSegment()
	{
		bool flag = this.currentStream == null;
		if (!flag)
		{
			this.writer.borw();
			// The count is written at offset 8 and the write position restored. The stream is then
			// rewound so readers start at its header.
			long position = this.currentStream.Position;
			this.currentStream.Position = 8L;
			this.writer.borw(this.header.bxqp);
			this.currentStream.Position = position;
			this.writer.borw();
			this.currentStream.Position = 0L;
			this.segments.Add(this.currentStream);
			this.currentStream = null;
			this.writer = null;
		}
	}

	public void Dispose()
	{
		foreach (MemoryStream memoryStream in this.segments)
		{
			memoryStream.Dispose();
		}
		bool flag = this.currentStream != null;
		if (flag)
		{
			this.currentStream.Dispose();
		}
	}
}
