/*
 * Reads a stream one bit at a time, most significant bit first, pulling a new byte whenever the
 * bit index has run below zero. TryDecode grows a code bit by bit until the table has an entry for
 * that length and code, then reads the entry's extra bits and adds them to, or subtracts them
 * from, its base value. ResetBitIndex drops the rest of the current byte.
 */
using System;
using System.IO;

internal sealed class BitStreamReader2
{
	private uint currentByte;

	private Stream stream;

	private int bitIndex = -1;

	internal BitStreamReader2(Stream stream)
	{
		this.stream = stream;
	}

	internal void ResetBitIndex()
	{
		bitIndex = -1;
	}

	private uint ReadBit()
	{
		if (bitIndex == -1)
		{
			bitIndex = 7;
			currentByte = (uint)stream.ReadByte();
			// ReadByte gives -1 at end of stream, which becomes 0xFFFFFFFF as a uint, so any value
			// above 255 means the stream ran out mid-code.
			if (currentByte > 255)
			{
				throw new Exception(StringTable2.GetString2(2121693056));
			}
		}
		uint result = (currentByte >> bitIndex) & 1;
		bitIndex--;
		return result;
	}

	public bool TryDecode(CodeTable table, out int value)
	{
		uint code = 0u;
		int length = 0;
		CodeTable.CodeEntry entry;
		do
		{
			code = (code << 1) | ReadBit();
			length++;
			entry = table.FindEntry(length, code);
		}
		while (entry == null);
		if (entry.GetKind() == CodeTable.CodeKind.End)
		{
			value = -1;
			return false;
		}
		uint extra = 0u;
		for (int i = 0; i < entry.GetExtraBitCount(); i++)
		{
			extra = (extra << 1) | ReadBit();
		}
		value = entry.GetBaseValue();
		if (entry.GetKind() == CodeTable.CodeKind.Negative)
		{
			value -= (int)extra;
		}
		else
		{
			value += (int)extra;
		}
		return true;
	}

	public uint ReadBits(int count)
	{
		uint result = 0u;
		for (int i = 0; i < count; i++)
		{
			result = (result << 1) | ReadBit();
		}
		return result;
	}
}
