/*
 * Converts signatures between DER form (a SEQUENCE, tag 0x30, holding two INTEGERs, tag 0x02) and
 * a fixed-width form where r and s each take size bytes, side by side. DecodeSignature parses the
 * sequence header and reads both integers, each with a one-byte length. It then trims a sign byte
 * or left-pads each value into a 2*size buffer. EncodeSignature strips leading zeros from each
 * half and adds a 0x00 byte wherever the top bit would otherwise mark the integer as negative.
 */
using System;
using System.IO;

internal sealed class DerSignatureCodec
{
	private DerSignatureCodec()
	{
	}

	internal static byte[] DecodeSignature(byte[] encoded, int size)
	{
		MemoryStream memoryStream = new MemoryStream(encoded);
		// Skips the SEQUENCE tag byte without checking its value.
		memoryStream.ReadByte();
		int num = memoryStream.ReadByte();
		// In long form, the low seven bits give the number of length bytes that follow, at most
		// four. For example, 0x81 0x90 gives a length of 144.
		if (num > 127)
		{
			int num2 = num & 0x7F;
			if (num2 > 4)
			{
				throw new IOException(StringTable.Get(-301380337) + NumberFormatter.Format(num2));
			}
			num = 0;
			for (int i = 0; i < num2; i++)
			{
				int num3 = memoryStream.ReadByte();
				if (num3 < 0)
				{
					throw new IOException(StringTable.Get(-301380254));
				}
				num = (num << 8) + num3;
			}
			// Four length bytes with the top bit set overflow int and come out negative.
			if (num < 0)
			{
				throw new IOException(StringTable.Get(-301380285));
			}
		}
		memoryStream.ReadByte();
		// Each INTEGER length is read as a single byte, so each integer body must be shorter than
		// 128 bytes.
		byte[] array = new byte[memoryStream.ReadByte()];
		memoryStream.Read(array, 0, array.Length);
		memoryStream.ReadByte();
		byte[] array2 = new byte[memoryStream.ReadByte()];
		memoryStream.Read(array2, 0, array2.Length);
		memoryStream.Close();
		byte[] array3 = new byte[2 * size];
		// A component longer than size is accepted only at size+1 with a leading zero sign byte.
		// Any other longer value is skipped and leaves its half all zeros.
		if (array.Length <= size + 1 && (array.Length != size + 1 || array[0] == 0))
		{
			if (array.Length == size + 1)
			{
				Array.Copy(array, 1, array3, 0, size);
			}
			else if (array.Length == size)
			{
				Array.Copy(array, 0, array3, 0, size);
			}
			else
			{
				// Shorter values are right-aligned. With size 32 and a 30-byte r, the copy starts
				// at index 2.
				int num4 = array.Length;
				int destinationIndex = size - num4;
				Array.Copy(array, 0, array3, destinationIndex, num4);
			}
		}
		if (array2.Length <= size + 1 && (array2.Length != size + 1 || array2[0] == 0))
		{
			if (array2.Length == size + 1)
			{
				Array.Copy(array2, 1, array3, size, size);
			}
			else if (array2.Length == size)
			{
				Array.Copy(array2, 0, array3, size, size);
			}
			else
			{
				int num5 = array2.Length;
				// s goes in the second half, right-aligned so that it ends at 2*size.
				int destinationIndex2 = 2 * size - num5;
				Array.Copy(array2, 0, array3, destinationIndex2, num5);
			}
		}
		return array3;
	}

	/// <summary>
	/// Treats the first half of the array as r and the remainder as s.
	/// </summary>
	internal static byte[] EncodeSignature(byte[] signature)
	{
		int num = signature.Length;
		int num2 = num / 2;
		int num3 = 0;
		// Leading zero bytes of each half are skipped so that each INTEGER is written at minimal
		// length.
		while (num3 < num2 && signature[num3] == 0)
		{
			num3++;
		}
		int num4 = num2;
		while (num4 < num && signature[num4] == 0)
		{
			num4++;
		}
		int num5 = num2 - num3;
		int num6 = num - num4;
		// If the first kept byte has its high bit set, DER needs a 0x00 prefix to keep the integer
		// positive, which adds one to its length.
		bool flag = (signature[num3] & 0x80) != 0;
		bool flag2 = (signature[num4] & 0x80) != 0;
		MemoryStream memoryStream = new MemoryStream();
		memoryStream.WriteByte(48);
		// Content length covers both integer bodies, two tag bytes, two length bytes and any sign
		// pads. For example, two 32-byte halves that both have the high bit set give 32+32+4+2 =
		// 70.
		int num7 = num5 + num6 + 4 + (flag ? 1 : 0) + (flag2 ? 1 : 0);
		// Lengths of 128 and above use long form: 0x80 plus the number of length bytes, followed
		// by those bytes. For example, 200 is written as 0x81 0xC8.
		if (num7 >= 128)
		{
			byte[] array = new byte[4]
			{
				(byte)(num7 >> 24),
				(byte)(num7 >> 16),
				(byte)(num7 >> 8),
				(byte)num7
			};
			bool flag3 = false;
			for (int i = 0; i < array.Length; i++)
			{
				if (array[i] != 0)
				{
					if (!flag3)
					{
						flag3 = true;
						memoryStream.WriteByte((byte)(4 - i + 128));
					}
					memoryStream.WriteByte(array[i]);
				}
			}
		}
		else
		{
			memoryStream.WriteByte((byte)num7);
		}
		memoryStream.WriteByte(2);
		// Each integer's length is written as one byte.
		memoryStream.WriteByte((byte)((!flag) ? num5 : (num5 + 1)));
		if (flag)
		{
			memoryStream.WriteByte(0);
		}
		for (int j = num3; j < num2; j++)
		{
			memoryStream.WriteByte(signature[j]);
		}
		memoryStream.WriteByte(2);
		memoryStream.WriteByte((byte)((!flag2) ? num6 : (num6 + 1)));
		if (flag2)
		{
			memoryStream.WriteByte(0);
		}
		for (int k = num4; k < num; k++)
		{
			memoryStream.WriteByte(signature[k]);
		}
		byte[] result = memoryStream.ToArray();
		memoryStream.Close();
		return result;
	}

	/// <summary>
	/// Removes one leading zero byte, such as a DER sign pad. Otherwise it returns the same array
	/// instance unchanged.
	/// </summary>
	internal static byte[] StripLeadingZero(byte[] value)
	{
		int num = value.Length;
		byte[] array;
		if (value[0] == 0)
		{
			array = new byte[value.Length - 1];
			Array.Copy(value, 1, array, 0, num - 1);
		}
		else
		{
			array = value;
		}
		return array;
	}
}
