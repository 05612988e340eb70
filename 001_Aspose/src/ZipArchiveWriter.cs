/*
 * Writes a binary layout to a seekable stream: a header whose block offsets are computed up front,
 * a table of count eight-byte entry records, and count content streams. The state field enforces
 * call order. Records may precede or follow contents, and when contents come first the writer
 * seeks back to fill the table. A write failure inside the header or record methods leaves the
 * writer Faulted.
 */
using System;
using System.Diagnostics;
using System.IO;

internal sealed class ZipArchiveWriter : IDisposable
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private Stream stream;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private BigEndianWriter writer;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private ZipEntryState state;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private int firstBlockLength;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private int secondBlockLength;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private uint dataOffset;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private ushort entryCount;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private ushort entriesWritten;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private ushort contentsWritten;

	public ZipArchiveWriter(Stream output)
	{
		stream = output;
		writer = new BigEndianWriter(output);
		state = ZipEntryState.Initial;
	}

	public void WriteLocalHeader(byte[] header, uint first, uint second, uint third, int firstLength, int secondLength, uint fourth, uint fifth, uint sixth, ushort count)
	{
		// Offsets start after 72 bytes, plus 6, plus 8 per entry, plus 2. With count 3 this is
		// 104, so a 10-byte first block sits at 104 and dataOffset becomes 114.
		long num = (long)(ulong)(72u + (6u + 8u * (uint)count + 2u));
		uint value;
		if (firstLength > -1)
		{
			firstBlockLength = firstLength;
			value = (uint)num;
			num += firstLength;
			if (num > uint.MaxValue)
			{
				throw new OverflowException(StringTable.Get(-301269600));
			}
		}
		else
		{
			firstBlockLength = -1;
			value = 0u;
		}
		uint value2;
		if (secondLength > -1)
		{
			secondBlockLength = secondLength;
			value2 = (uint)num;
			num += secondLength;
			if (num > uint.MaxValue)
			{
				throw new OverflowException(StringTable.Get(-301269600));
			}
		}
		else
		{
			secondBlockLength = -1;
			value2 = 0u;
		}
		dataOffset = (uint)(ulong)num;
		try
		{
			writer.Write(header, 0, header.Length);
			writer.Write((ushort)0);
			writer.Write((ushort)0);
			writer.Write(first);
			writer.Write(second);
			writer.Write(third);
			writer.Write(0u);
			writer.Write(value);
			writer.Write(value2);
			writer.Write(fourth);
			writer.Write(fifth);
			writer.Write(sixth);
			writer.Write(0u);
			writer.Write(count);
			entryCount = count;
			// With no entries, the table trailer is written at once, as after the last record.
			if (entryCount == 0)
			{
				writer.Write((ushort)0);
				writer.Write();
			}
			// States with an Entries prefix need the records first. With no blocks but some
			// entries, records or content may come first.
			if (firstBlockLength >= 0)
			{
				state = ((entryCount > 0) ? ZipEntryState.EntriesThenFirstBlock : ZipEntryState.FirstBlock);
			}
			else if (secondBlockLength >= 0)
			{
				state = ((entryCount > 0) ? ZipEntryState.EntriesThenSecondBlock : ZipEntryState.SecondBlock);
			}
			else if (entryCount > 0)
			{
				state = ZipEntryState.EntriesOrContent;
			}
			else
			{
				state = ZipEntryState.Completed;
			}
		}
		catch
		{
			state = ZipEntryState.Faulted;
			throw;
		}
	}

	public void WriteEntryRecord(uint size, uint high, byte flags, uint low)
	{
		if (state < ZipEntryState.EntriesThenFirstBlock || state > ZipEntryState.Entries)
		{
			throw new InvalidOperationException(StringTable.Get(-301269627));
		}
		// This check runs outside the try, so an oversized entry throws without faulting the
		// writer.
		long num = (long)dataOffset + (long)(ulong)size;
		if (num > uint.MaxValue)
		{
			throw new OverflowException(StringTable.Get(-301269697));
		}
		try
		{
			writer.Write(dataOffset);
			// Puts high and flags into the top byte. For example, flags 0x01 and low 0x1234 give
			// 0x01001234.
			uint num2 = ((high | flags) << 24) | low;
			writer.Write(num2);
			dataOffset = (uint)num;
			entriesWritten++;
			if (entriesWritten < entryCount)
			{
				state = ZipEntryState.Entries;
				return;
			}
			// After the last record, the trailer follows and the state moves to a block, to
			// content if none is written yet, or to Completed.
			writer.Write((ushort)0);
			writer.Write();
			if (firstBlockLength >= 0)
			{
				state = ZipEntryState.FirstBlock;
			}
			else if (secondBlockLength >= 0)
			{
				state = ZipEntryState.SecondBlock;
			}
			else if (contentsWritten == 0)
			{
				state = ZipEntryState.Content;
			}
			else
			{
				state = ZipEntryState.Completed;
			}
		}
		catch
		{
			state = ZipEntryState.Faulted;
			throw;
		}
	}

	public uint CopyFrom(Stream source)
	{
		BeginContent();
		long num = 0L;
		// Copies in 16 KiB chunks straight to the stream, counting bytes so the uint result cannot
		// wrap.
		byte[] array = new byte[16384];
		int num2;
		while ((num2 = source.Read(array, 0, array.Length)) != 0)
		{
			stream.Write(array, 0, num2);
			num += num2;
			if (num > uint.MaxValue)
			{
				throw new OverflowException(StringTable.Get(-301269600));
			}
		}
		EndContent();
		return (uint)num;
	}

	private void BeginContent()
	{
		switch (state)
		{
		case ZipEntryState.Content:
			break;
		case ZipEntryState.EntriesOrContent:
			// Content written before the records starts past the table, at 80 plus 8 per entry.
			stream.Position = (uint)(78 + 8 * entryCount + 2);
			break;
		default:
			throw new InvalidOperationException(StringTable.Get(-301269731));
		}
	}

	private void EndContent()
	{
		contentsWritten++;
		if (contentsWritten < entryCount)
		{
			state = ZipEntryState.Content;
		}
		else if (entriesWritten == 0)
		{
			// Once all contents are written, seeks back to the table start so WriteEntryRecord can
			// fill it.
			stream.Position = 78L;
			state = ZipEntryState.Entries;
		}
		else
		{
			state = ZipEntryState.Completed;
		}
	}

	public void Dispose()
	{
		// Also disposes the caller's stream.
		stream.Dispose();
	}

	public void Close()
	{
		Dispose();
	}
}
