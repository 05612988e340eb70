/*
 * ChunkBuffer is an output stream that gathers written bytes in an in-memory writer. It also
 * exposes that writer and a few methods through numeric-id lookups in GetValue, SetValue and
 * InvokeMember. CodeTableReader reads a packed code-table description when initialised: a flags
 * byte, a low and a high bound, then bit-packed range lines. It builds a HuffmanCodeTable from
 * these and rebuilds its codes.
 */
using System;
using System.Collections.Generic;
using System.IO;

internal sealed class ChunkBuffer : OutputStream
{
	public ByteStreamWriter buffer;

	public ChunkBuffer()
	{
		InitializeBuffer(this);
	}

	protected static void InitializeBuffer(ChunkBuffer target)
	{
		target.buffer = new ByteStreamWriter();
	}

	public override void WriteByte(int value)
	{
		buffer.MemoryBuffer.WriteByte((byte)value);
	}

	/// <summary>
	/// Rejects a negative offset or count, or a span that ends past data.Count, before copying into
	/// the memory buffer.
	/// </summary>
	public override int WriteFrom(ByteBuffer data, int offset, int count)
	{
		if (offset < 0 || count < 0 || (offset + count) > data.Count)
			throw (Exception)WrappedException.Unwrap(ValueKind3.InvalidArgument);
		buffer.MemoryBuffer.Write(data.Data, offset, count);
		return count;
	}

	public ByteBuffer ToBuffer()
	{
		return buffer.TakeContent();
	}

	/// <summary>
	/// Id 98 swaps in a different writer, so later writes and ToBuffer use the new one.
	/// </summary>
	public override object SetValue(string name, int id, object value, bool flag)
	{
		if (id == 98)
		{
			buffer = (ByteStreamWriter)value;
			return value;
		}
		return base.SetValue(name, id, value, flag);
	}

	public override object GetValue(string name, int id, bool flag1, bool flag2, bool flag3)
	{
		switch (id)
		{
			case 1381630732:
				return new TargetMethodBinding(this, StringDecoder2.GetString(1579381295), 1381630732);
			case 1238832007:
				return new TargetMethodBinding(this, StringDecoder2.GetString(1579381086), 1238832007);
			case 493819893:
				return new TargetMethodBinding(this, StringDecoder2.GetString(1579381259), 493819893);
			case 98:
				return buffer;
			default:
				return base.GetValue(name, id, flag1, flag2, flag3);
		}
	}

	public override object InvokeMember(string name, int id, object[] args)
	{
		switch (id)
		{
			case 493819893:
				return ToBuffer();
			case 1238832007:
			case 1381630732:
				return StringOps.InvokeByName(this, name, args);
			default:
				return base.InvokeMember(name, id, args);
		}
	}

	public override void DescribeTo(DynamicArray<string> names)
	{
		names.Add(StringDecoder2.GetString(1580711592));
		base.DescribeTo(names);
	}
}

internal sealed class CodeTableReader : RecordReaderBase
{
	private HuffmanCodeTable table;
	private int lowValue, highValue, flags;
	private bool hasOutOfBand;
	private int prefixLengthBits, rangeLengthBits;

	/// <summary>
	/// Flags bit 0 enables an out-of-band entry. Bits 1–3 and 4–6 each hold a field width minus
	/// one. For example, 0x23 gives out-of-band on, 2-bit prefix lengths and 3-bit range lengths.
	/// The low and high bounds follow as 4-byte integers, and then the bit stream is byte-aligned.
	/// </summary>
	protected override void OnInitialized()
	{
		flags = Reader.ReadInt(1);
		hasOutOfBand = (flags & 1) != 0;
		prefixLengthBits = (((flags >> 1) & 7) + 1);
		rangeLengthBits = (((flags >> 4) & 7) + 1);
		lowValue = Reader.ReadInt(4);
		highValue = Reader.ReadInt(4);
		Reader.GetBitStream().Align();
		long num = lowValue;

		List<HuffmanCodeTable.CodeEntry> list = new List<HuffmanCodeTable.CodeEntry>();

		// Each line covers 2^rangeLength values starting at num. With low 0, high 10 and range
		// lengths 3 and 3, entries start at 0 and 8, and num ends at 16, so the last line can run
		// past high. When low is at least high, no range lines are read. num is a long so the
		// shift cannot wrap.
		while (num < highValue)
		{
			uint prefixLength = Reader.GetBitStream().ReadBits(prefixLengthBits);
			uint rangeLength = Reader.GetBitStream().ReadBits(rangeLengthBits);
			if (rangeLength > 32)
			{
				throw new InvalidDataException();
			}
			list.Add(new HuffmanCodeTable.CodeEntry((int)num, prefixLength, (int)rangeLength, 0u));
			num += (1L << (int)rangeLength);
		}
		// After the range lines come prefix lengths for a lower entry at low−1 and an upper entry
		// at high, both with 32-bit ranges. When the flag is set, an out-of-band entry follows.
		uint lowerPrefixLength = Reader.GetBitStream().ReadBits(prefixLengthBits);
		list.Add(new HuffmanCodeTable.CodeEntry(HuffmanCodeTable.EntryKind.LowerRange, lowValue - 1, lowerPrefixLength, 32, 0u));
		uint upperPrefixLength = Reader.GetBitStream().ReadBits(prefixLengthBits);
		list.Add(new HuffmanCodeTable.CodeEntry(highValue, upperPrefixLength, 32, 0u));
		if (hasOutOfBand)
		{
			uint outOfBandPrefixLength = Reader.GetBitStream().ReadBits(prefixLengthBits);
			list.Add(new HuffmanCodeTable.CodeEntry(outOfBandPrefixLength, 0u));
		}
		// Codes are rebuilt only once every entry is in the list.
		table = new HuffmanCodeTable(list);
		table.RebuildCodes();
	}

	internal HuffmanCodeTable GetTable() { return table; }
}
