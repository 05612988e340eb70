/*
 * Decodes an Ascii85 string to bytes. Each group of five characters in '!'..'u' is a base-85
 * number whose 32-bit value is written big-endian as four bytes. A 'z' at a group start stands for
 * four zero bytes, and a trailing partial group is padded and truncated.
 */
using System;
using System.IO;

internal static class Ascii85Decoder2
{
	public static byte[] Decode(string encoded)
	{
		bool flag = encoded == null;
		if (flag)
		{
			throw new Exception();
		}
		MemoryStream memoryStream = new MemoryStream(encoded.Length * 4 / 5);
		try
		{
			int count = 0;
			uint num = 0U;
			for (int i = 0; i < encoded.Length; i++)
			{
				char c = encoded[i];
				// num is always 0 here, because count 0 means the accumulator was just reset, so
				// this writes four zero bytes.
				if (c == 'z' && count == 0)
				{
					Ascii85Decoder2.WriteValue(memoryStream, num, 0);
				}
				else
				{
					if (c < '!' || c > 'u')
					{
						throw new Exception();
					}
					// Powers holds 85^4 down to 85^0, so the first character is the most
					// significant digit. Checked arithmetic turns a group above uint.MaxValue into
					// an OverflowException.
					num = checked(num + Ascii85Decoder2.Powers[count] * (uint)(c - '!'));
					count++;
					if (count == Ascii85Decoder2.Powers.Length)
					{
						Ascii85Decoder2.WriteValue(memoryStream, num, 0);
						count = 0;
						num = 0U;
					}
				}
			}
			// A single leftover character cannot encode even one byte, so it is rejected.
			if (count == 1)
			{
				throw new Exception();
			}
			// Example: with 3 leftover characters, the two missing digits are filled with 84, the
			// top digit, to round up. WriteValue then gets 5-3=2 and emits two bytes.
			if (count > 1)
			{
				for (int j = count; j < Ascii85Decoder2.Powers.Length; j++)
				{
					num = checked(num + 84U * Ascii85Decoder2.Powers[j]);
				}
				Ascii85Decoder2.WriteValue(memoryStream, num, 5 - count);
			}
			return memoryStream.ToArray();
		}
		finally
		{
			((IDisposable)memoryStream).Dispose();
		}
	}

	/// <summary>
	/// count is how many low bytes to drop: 0 writes all four, and 3 writes only the top byte.
	/// </summary>
	private static void WriteValue(Stream stream, uint num, int count)
	{
		stream.WriteByte((byte)(num >> 24));
		if (count == 3)
		{
			return;
		}
		stream.WriteByte((byte)(num >> 16));
		if (count == 2)
		{
			return;
		}
		stream.WriteByte((byte)(num >> 8));
		if (count == 1)
		{
			return;
		}
		stream.WriteByte((byte)num);
	}

	private static readonly uint[] Powers = new uint[]
	{
		52200625U,
		614125U,
		7225U,
		85U,
		1U
	};
}
