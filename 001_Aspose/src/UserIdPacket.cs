/*
 * Builds a tagged block with tag 516 whose payload holds three 16-bit values, then, when text is
 * present, its character count, a flag byte and the encoded text. BitConverter writes the values
 * in the machine's byte order.
 */
using System;

internal sealed class UserIdPacket : TaggedBlock
{
	internal UserIdPacket()
	{
		SetTag(516);
	}

	internal void SetPacketData(ushort first, ushort second, ushort third, string text)
	{
		if (text == string.Empty)
		{
			// With no text the payload is 9 bytes, and bytes 6 to 8 stay zero.
			SetSize(9);
			Data = new byte[GetSize()];
			Array.Copy(BitConverter.GetBytes(first), 0, Data, 0, 2);
			Array.Copy(BitConverter.GetBytes(second), 0, Data, 2, 2);
			Array.Copy(BitConverter.GetBytes(third), 0, Data, 4, 2);
		}
		else
		{
			byte[] array = StringCodec.Encode(text);
			SetSize((short)(9 + array.Length));
			Data = new byte[GetSize()];
			Array.Copy(BitConverter.GetBytes(first), 0, Data, 0, 2);
			Array.Copy(BitConverter.GetBytes(second), 0, Data, 2, 2);
			Array.Copy(BitConverter.GetBytes(third), 0, Data, 4, 2);
			Array.Copy(BitConverter.GetBytes((ushort)text.Length), 0, Data, 6, 2);
			// Byte 8 is set when the encoded byte count differs from the character count, for
			// example 3 characters that encode to 6 bytes.
			if (text.Length != array.Length)
			{
				Data[8] = 1;
			}
			Array.Copy(array, 0, Data, 9, array.Length);
		}
	}

	/// <summary>
	/// Overwrites bytes 2 and 3, the second value, so Data must already have been created by
	/// SetPacketData.
	/// </summary>
	internal void SetLength(ushort value)
	{
		Array.Copy(BitConverter.GetBytes(value), 0, Data, 2, 2);
	}
}
