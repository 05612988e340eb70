/*
 * Builds a fixed eight-byte record tagged 517. All three Fill methods put format in bytes 0–1,
 * category in byte 2 and index in bytes 4–5, in BitConverter's machine byte order. Byte 3 stays
 * zero, and bytes 6–7 vary by method.
 */
using System;

internal sealed class CommandFrame : TaggedBlock
{
	internal CommandFrame()
	{
		SetTag(517);
		SetSize(8);
		Data = new byte[8];
	}

	internal void FillWithFlag(ushort format, byte category, ushort index, bool escherClient)
	{
		Array.Copy(BitConverter.GetBytes(format), Data, 2);
		Data[2] = category;
		Array.Copy(BitConverter.GetBytes(index), 0, Data, 4, 2);
		if (escherClient)
		{
			Data[6] = 1;
		}
		else
		{
			Data[6] = 0;
		}
	}

	internal void FillWithByte(ushort format, byte category, ushort index, byte id)
	{
		Array.Copy(BitConverter.GetBytes(format), Data, 2);
		Data[2] = category;
		Array.Copy(BitConverter.GetBytes(index), 0, Data, 4, 2);
		Data[6] = id;
		Data[7] = 1;
	}

	/// <summary>
	/// Byte 7 is written only when escherClient is true, so a false flag keeps whatever an earlier
	/// fill stored there.
	/// </summary>
	internal void FillWithOptionalFlag(ushort format, byte category, ushort index, byte id, bool escherClient)
	{
		Array.Copy(BitConverter.GetBytes(format), Data, 2);
		Data[2] = category;
		Array.Copy(BitConverter.GetBytes(index), 0, Data, 4, 2);
		Data[6] = id;
		if (escherClient)
		{
			Data[7] = 1;
		}
	}
}
