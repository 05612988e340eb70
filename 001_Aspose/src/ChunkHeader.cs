/*
 * An 8-byte block tagged 128 whose payload is set field by field at fixed offsets; 16-bit values
 * go through BitConverter, so they are stored in the machine's byte order.
 */
using System;

internal sealed class ChunkHeader : TaggedBlock
{
	internal ChunkHeader()
	{
		SetTag(128);
		SetSize(8);
		Data = new byte[8];
	}

	internal void WriteUInt16At2(ushort value)
	{
		byte[] bytes = BitConverter.GetBytes(value);
		Array.Copy(bytes, 0, Data, 2, 2);
	}

	internal void WriteByteAt6(byte value)
	{
		Data[6] = value;
	}

	internal void WriteUInt16At0(ushort value)
	{
		byte[] bytes = BitConverter.GetBytes(value);
		Array.Copy(bytes, 0, Data, 0, 2);
	}

	internal void WriteByteAt4(byte value)
	{
		Data[4] = value;
	}
}
