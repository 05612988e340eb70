/*
 * Reads a binary font-table block found at a given offset inside a byte array. The constructor
 * reads a fixed header of versions and section sizes. It then works out where each section starts:
 * a short table, two byte tables, a name table, a cmap table, a bit array, metrics and glyph data,
 * laid out back to back. Every accessor seeks the one shared reader to section start plus an index
 * or a ListOffsets counter, so calls can come in any order. Cursor-based reads advance the counter
 * for their own section. ReaderScope pairs one table with one cursor.
 */
using System;
using System.IO;

internal sealed class FontTableReader
{
	private byte[] data;

	private int offset;

	private int length;

	private BinaryStreamReader reader;

	private float version;

	private ushort majorVersion;

	private ushort minorVersion;

	private uint shortTableSize;

	private uint byteTableSize;

	private uint secondByteTableSize;

	private uint nameTableSize;

	private uint cmapTableSize;

	private uint bitsAndMetricsSize;

	private uint glyphDataSize;

	private uint bitsSize;

	private int shortTableOffset;

	private int byteTableOffset;

	private int secondByteTableOffset;

	private int nameTableOffset;

	private int cmapTableOffset;

	private int bitsOffset;

	private int metricsOffset;

	private int glyphDataOffset;

	public FontTableReader(byte[] data, int offset, int length)
	{
		this.data = data;
		this.offset = offset;
		this.length = length;
		// The stream covers the whole array; every later seek adds offset to reach this block.
		reader = new BinaryStreamReader(new MemoryStream(data));
		reader.SeekTo(this.offset);
		version = reader.ReadFixedPoint();
		majorVersion = reader.ReadUInt16();
		minorVersion = reader.ReadUInt16();
		shortTableSize = reader.ReadUInt32();
		byteTableSize = reader.ReadUInt32();
		secondByteTableSize = reader.ReadUInt32();
		nameTableSize = reader.ReadUInt32();
		cmapTableSize = reader.ReadUInt32();
		bitsAndMetricsSize = reader.ReadUInt32();
		glyphDataSize = reader.ReadUInt32();
		// Section offsets are relative to offset. The first section starts just after the header,
		// and each later one starts where the one before ends.
		shortTableOffset = (int)reader.GetPosition() - this.offset;
		byteTableOffset = shortTableOffset + (int)shortTableSize;
		secondByteTableOffset = byteTableOffset + (int)byteTableSize;
		nameTableOffset = secondByteTableOffset + (int)secondByteTableSize;
		cmapTableOffset = nameTableOffset + (int)nameTableSize;
		bitsOffset = cmapTableOffset + (int)cmapTableSize;
		// 4 bytes for every 32 counted by majorVersion, rounded up. For example, 40 gives
		// floor(71/32) = 2, so 8 bytes.
		bitsSize = (uint)(4.0 * Math.Floor((majorVersion + 31) / 32.0));
		metricsOffset = bitsOffset + (int)bitsSize;
		// The metrics part is what is left of the combined size once the bit array is taken out.
		glyphDataOffset = metricsOffset + (int)(bitsAndMetricsSize - bitsSize);
	}

	internal ushort GetMajorVersion()
	{
		return majorVersion;
	}

	internal ushort GetMinorVersion()
	{
		return minorVersion;
	}

	internal bool IsZeroLength()
	{
		return glyphDataSize == 0;
	}

	public short ReadShortAt(int index)
	{
		// Entries are 16-bit, so index n sits at byte 2n of the short table.
		reader.SeekTo(offset + shortTableOffset + 2 * index);
		return reader.ReadInt16();
	}

	public byte ReadByteAtCursor(ListOffsets cursor)
	{
		// FirstCount is this table's running position; each call consumes one byte.
		reader.SeekTo(offset + byteTableOffset + cursor.FirstCount);
		byte value = reader.ReadByte();
		cursor.FirstCount++;
		return value;
	}

	public byte ReadByteAt(int index)
	{
		reader.SeekTo(offset + secondByteTableOffset + index);
		return reader.ReadByte();
	}

	public byte ReadByteAdvance(ListOffsets cursor)
	{
		byte value = ReadByteAt(cursor.SecondCount);
		cursor.SecondCount++;
		return value;
	}

	public bool TestBit(int index)
	{
		// Bits are packed most significant first. Index 10 reads byte 1 and tests bit 7 − 2 = 5.
		int byteIndex = (int)Math.Floor(index / 8.0);
		int position = offset + bitsOffset + byteIndex;
		reader.SeekTo(position);
		byte bits = reader.ReadByte();
		int bit = 7 - index % 8;
		return ValueMath.IsBitSet(bits, (ushort)bit);
	}

	public GlyphBounds ReadMetric(ListOffsets cursor)
	{
		reader.SeekTo(offset + metricsOffset + cursor.FifthCount);
		short first = reader.ReadInt16();
		short second = reader.ReadInt16();
		short third = reader.ReadInt16();
		short fourth = reader.ReadInt16();
		// A metric record is four 16-bit values, 8 bytes, so FifthCount moves by 8.
		cursor.FifthCount += 8;
		return new GlyphBounds(first, second, third, fourth);
	}

	public byte ReadGlyphByteAt(int index)
	{
		reader.SeekTo(offset + glyphDataOffset + index);
		return reader.ReadByte();
	}

	public byte ReadGlyphByteAdvance(ListOffsets cursor)
	{
		reader.SeekTo(offset + glyphDataOffset + cursor.SixthCount);
		byte value = reader.ReadByte();
		cursor.SixthCount++;
		return value;
	}

	public byte[] ReadGlyphBytes(ListOffsets cursor, int count)
	{
		reader.SeekTo(offset + glyphDataOffset + cursor.SixthCount);
		byte[] bytes = reader.ReadBytes(count);
		// The cursor moves by the number of bytes actually returned, which can be fewer than count
		// near the end.
		cursor.SixthCount += bytes.Length;
		return bytes;
	}

	public byte[] ReadNameBytes(ListOffsets cursor, int count)
	{
		reader.SeekTo(offset + nameTableOffset + cursor.ThirdCount);
		byte[] bytes = reader.ReadBytes(count);
		cursor.ThirdCount += bytes.Length;
		return bytes;
	}

	public byte[] ReadCmapBytes(ListOffsets cursor, int count)
	{
		reader.SeekTo(offset + cmapTableOffset + cursor.FourthCount);
		byte[] bytes = reader.ReadBytes(count);
		cursor.FourthCount += bytes.Length;
		return bytes;
	}

	public ushort ReadCmapUshort(ListOffsets cursor)
	{
		reader.SeekTo(offset + cmapTableOffset + cursor.FourthCount);
		ushort value = reader.ReadUInt16();
		cursor.FourthCount += 2;
		return value;
	}

	internal sealed class ReaderScope
	{
		private FontTableReader table;

		private ListOffsets cursor;

		public ReaderScope(FontTableReader table, ListOffsets cursor)
		{
			this.table = table;
			this.cursor = cursor;
		}

		public FontTableReader GetTable()
		{
			return table;
		}

		public ListOffsets GetCursor()
		{
			return cursor;
		}

		/// <summary>
		/// Reads one name-table byte through the shared cursor, advancing ThirdCount by one.
		/// </summary>
		public byte ReadNameByte()
		{
			return table.ReadNameBytes(cursor, 1)[0];
		}

		public byte ReadNextByte()
		{
			return table.ReadByteAtCursor(cursor);
		}
	}
}
