/*
 * Decodes PackBits-style run-length data into rows of A_0.GetSize() bytes, up to
 * GlobalCounters.Left rows, and writes the whole buffer to A_3. A signed header from 0 to 127
 * copies that many plus one literal bytes; one from -127 to -1 repeats the next byte that many
 * plus one times; -128 does nothing. Each completed row goes into the output buffer.
 */
using System;
using System.IO;

internal sealed class RleDecoder : GlobalCounters
{
	public static int DecodeRle(IStreamState A_0, byte[] A_1, int A_2, BinaryWriterWrapper A_3, bool A_4)
	{
		int num = 0;
		if (A_1.Length < 2)
		{
			return 0;
		}
		if (A_2 > A_1.Length)
		{
			A_2 = A_1.Length;
		}
		int num3 = GlobalCounters.Left * A_0.GetSize();
		byte[] array = new byte[num3];
		byte[] array2 = new byte[A_0.GetSize()];
		ArrayHelper2.Fill(array2, 0, array2.Length, 0);
		int num4 = 0;
		// When the row size is not a multiple of Top, that many padding input bytes are skipped
		// after each row. Example: a row size of 10 with Top 4 leaves remainder 2, so 2 bytes are
		// skipped.
		int num5 = A_0.GetSize() % GlobalCounters.Top;
		if (num5 > 0)
		{
			num5 = GlobalCounters.Top - num5;
		}
		int num6 = 0;
		while (num6 < A_2 && num < num3)
		{
			int num7 = (sbyte)A_1[num6];
			int num8 = Math.Abs(num7) + 1;
			num6++;
			if (num7 >= 0 && num7 <= 255)
			{
				if (num8 > A_2 - num6)
				{
					num8 = A_2 - num6;
				}
				// A literal run that overflows the row buffer first completes the pending partial
				// row, then copies whole rows straight into the output, and keeps the tail as a
				// new partial row.
				if (num4 + num8 > array2.Length)
				{
					if (num4 > 0)
					{
						Array.Copy(A_1, num6, array2, num4, array2.Length - num4);
						Array.Copy(array2, 0, array, num, A_0.GetSize());
						num6 += array2.Length - num4;
						num8 -= array2.Length - num4;
						array2 = new byte[array2.Length];
						num4 = 0;
						num += A_0.GetSize();
					}
					int num9 = Math.Min(num8 / array2.Length, (num3 - num) / array2.Length);
					Array.Copy(A_1, num6, array, num, num9 * array2.Length);
					num += num9 * array2.Length;
					num4 = 0;
					num6 += num9 * array2.Length;
					num8 -= num9 * array2.Length;
					array2 = new byte[array2.Length];
					if (num8 > 0 && num < num3)
					{
						Array.Copy(A_1, num6, array2, 0, num8);
						num4 = num8;
						num6 += num8;
					}
					else if (num5 > 0)
					{
						num6 += num5;
					}
				}
				else
				{
					Array.Copy(A_1, num6, array2, num4, num8);
					num4 += num8;
					num6 += num8;
				}
			}
			else if (num7 > -128 && num7 < 0)
			{
				if (num6 >= A_2)
				{
					break;
				}
				if (num4 + num8 > array2.Length)
				{
					num8 = array2.Length - num4;
				}
				ArrayHelper2.Fill(array2, num4, num4 + num8, A_1[num6]);
				num4 += num8;
				num6++;
			}
			else
			{
				// The index has already moved past the no-op byte.
			}
			if (num4 == A_0.GetSize())
			{
				Array.Copy(array2, 0, array, num, A_0.GetSize());
				array2 = new byte[array2.Length];
				num4 = 0;
				ArrayHelper2.Fill(array2, 0, array2.Length, 0);
				num += A_0.GetSize();
				if (num5 > 0)
				{
					num6 += num5;
				}
			}
		}
		try
		{
			A_3.WriteBytes(array, 0, array.Length);
		}
		catch (IOException innerException)
		{
			throw new Exception(StringDecoder2.GetString(1581190130), innerException);
		}
		A_0.SetCapacity(GlobalCounters.Left);
		// The return value counts only completed rows. The whole buffer is written anyway,
		// zero-filled past that count.
		return num;
	}
}
