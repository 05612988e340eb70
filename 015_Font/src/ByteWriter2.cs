/*
 * Writes integers and byte runs into the SourceStream of a TtfTable subclass. Every offset is
 * relative to this writer and is turned into a stream position by ToAbsolute. The Create overloads
 * pick the backing store: a fixed-length array buffer, a growable buffer, or a copy of an existing
 * table's bytes and words. Subrange makes further writers over part of this one after a bounds
 * check against AvailableCapacity. Each write returns the number of bytes it covered, so callers
 * can advance their offset.
 */
using System;
using System.Text;

using Aspose.Font;

internal sealed partial class ByteWriter2 : TtfTable
{
	public static ByteWriter2 Create(int size)
	{
		SourceStream stream = null;
		// A positive size gives a fixed buffer whose length is set at once; zero or a negative
		// size gives a growable buffer.
		if (size > 0)
		{
			stream = new ByteArrayStream(size);
			stream.SetLength(size);
		}
		else
		{
			stream = new GrowableByteBuffer();
		}
		return new ByteWriter2(stream);
	}

	public static ByteWriter2 Create(byte[] data)
	{
		return new ByteWriter2(new ByteArrayStream(data));
	}

	public static ByteWriter2 Create(TtfTable table)
	{
		SourceStream stream = default(SourceStream);

		if (table.source.GetAllowGrowth())
		{
			stream = new GrowableByteBuffer();
		}
		else
		{
			stream = new ByteArrayStream(table.source.GetLength());
		}

		// The new writer works on this new stream holding the table's bytes, and SetWords then
		// carries over the table's words.
		table.source.CopyTo(stream);
		ByteWriter2 writer = new ByteWriter2(stream);
		writer.SetWords(table.GetWords());
		return writer;
	}

	public override BoundedCursor Subrange(int offset, int length)
	{
		if (offset < 0 || offset + length > AvailableCapacity())
		{
			throw new System.IndexOutOfRangeException(StringDecoder.GetString(1905185778));
		}
		return new ByteWriter2(this, offset, length);
	}

	public override BoundedCursor Subrange(int offset)
	{
		if (offset < 0 || offset > AvailableCapacity())
		{
			throw new System.IndexOutOfRangeException(StringDecoder.GetString(1905185778));
		}
		return new ByteWriter2(this, offset);
	}

	public int WriteByte(int offset, byte value)
	{
		source.WriteUnsignedByte(ToAbsolute(offset), value);
		return 1;
	}

	public int WriteBytes(int offset, byte[] data, int start, int count)
	{
		return source.WriteRange(ToAbsolute(offset), data, start, ClampToLimit(offset, count));
	}

	public int WriteBytesPadded(int offset, byte[] data, int start, int count, byte padding)
	{
		// Source bytes are limited first to what data holds after start, then by ClampToLimit, and
		// the rest up to count is padding. Example: with 3 bytes left in data and count 5, it
		// writes 3 data bytes, then 2 padding bytes at offset+3, and returns 5.
		int written = source.WriteRange(ToAbsolute(offset), data, start, ClampToLimit(offset, System.Math.Min(count, data.Length - start)));
		written += WriteFill(written + offset, count - written, padding);
		return written;
	}

	public int WriteFill(int offset, int count)
	{
		return WriteFill(offset, count, 0);
	}

	public int WriteFill(int offset, int count, byte value)
	{
		// Unlike WriteBytes, this count is not passed through ClampToLimit.
		for (int i = 0; i < count; ++i)
		{
			source.WriteUnsignedByte(ToAbsolute(offset + i), value);
		}
		return count;
	}

	public int WriteBytes(int offset, byte[] data)
	{
		return WriteBytes(offset, data, 0, data.Length);
	}

	public int WriteByteValue(int offset, byte value)
	{
		return WriteByte(offset, value);
	}

	public int WriteUInt16BigEndian(int offset, int value)
	{
		// Big-endian: 0x1234 at offset 0 gives 0x12 then 0x34, and bits above the low 16 are
		// dropped.
		WriteByte(offset, (byte)(value >> 8));
		WriteByte(offset + 1, (byte)value);
		return 2;
	}

	public int WriteUInt16(int offset, int value)
	{
		// Little-endian, low byte first: 0x1234 gives 0x34 then 0x12.
		source.WriteUnsignedByte(ToAbsolute(offset), (byte)value);
		source.WriteUnsignedByte(ToAbsolute(offset + 1), (byte)(value >> 8));
		return 2;
	}

	public int WriteInt16BigEndian(int offset, int value)
	{
		return WriteUInt16BigEndian(offset, value);
	}

	public int WriteUInt24BigEndian(int offset, int value)
	{
		WriteByte(offset, (byte)(value >> 16));
		WriteByte(offset + 1, (byte)(value >> 8));
		WriteByte(offset + 2, (byte)value);
		return 3;
	}

	public int WriteUInt32BigEndian(int offset, long value)
	{
		WriteByte(offset, (byte)(value >> 24));
		WriteByte(offset + 1, (byte)(value >> 16));
		WriteByte(offset + 2, (byte)(value >> 8));
		WriteByte(offset + 3, (byte)value);
		return 4;
	}

	public int WriteUInt32(int offset, long value)
	{
		// Little-endian like WriteUInt16, whereas WriteUInt32BigEndian puts the high byte first.
		source.WriteUnsignedByte(ToAbsolute(offset), (byte)value);
		source.WriteUnsignedByte(ToAbsolute(offset + 1), (byte)(value >> 8));
		source.WriteUnsignedByte(ToAbsolute(offset + 2), (byte)(value >> 16));
		source.WriteUnsignedByte(ToAbsolute(offset + 3), (byte)(value >> 24));
		return 4;
	}

	public int WriteInt32BigEndian(int offset, long value)
	{
		return WriteUInt32BigEndian(offset, value);
	}

	public int WriteInt32(int offset, int value)
	{
		// Despite the name, this writes big-endian through WriteUInt32BigEndian.
		return WriteInt32BigEndian(offset, value);
	}

	public int WriteUInt64(int offset, long value)
	{
		// The high 32 bits go first and each half is big-endian, so the whole value lands as 8
		// big-endian bytes.
		WriteUInt32BigEndian(offset, (value >> 32) & 0xffffffffu);
		WriteUInt32BigEndian(offset + 4, value & 0xffffffffu);
		return 8;
	}

	public void ReadFrom(System.IO.StreamReader reader, int length)
	{
		source.ReadFrom(reader, length);
	}

	public void ReadFrom(System.IO.StreamReader reader)
	{
		source.ReadAllFrom(reader);
	}
}
