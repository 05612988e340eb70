/// <summary>
/// Reads and writes single bits in byte and uint buffers, numbering bits most-significant first
/// within each byte: pos ^ 7 flips the in-byte index, so bit 0 is 0x80 of byte 0, and in a uint
/// array position 8 maps to shift 15 of its word. The paired readers and writers
/// (ReadBitFromBytes/WriteBitToBytes, ReadBitArray/WriteBitArray, GetBit/WithBit) share this order.
/// TailMask keeps positions below x in that order; for x = 11 it yields 0x00FF | 0xE000, and
/// ClearTail applies it to the partly used last word. ReadTwoBits returns a bit pair with its two
/// bits swapped, and BytesForBits(9) is 2.
/// </summary>
internal static class BitHelper
{
	internal static void FillRange(uint[] array, int startIndex, int endIndex, uint value)
	{
		for (int i = startIndex; i < endIndex; i++)
		{
			array[i] = value;
		}
	}

	internal static int BytesForBits(int v)
	{
		return v + 7 >> 3;
	}

	internal static uint BitWidth(uint v)
	{
		if (v != 0U)
		{
			return (uint)BitOperations.BitLength(v - 1U);
		}
		return 0U;
	}

	internal static int BytesParity(byte[] bytes, int len)
	{
		byte b = bytes[0];
		for (int i = 1; i < len; i++)
		{
			b ^= bytes[i];
		}
		return BitOperations.PopCount((int)b) & 1;
	}

	internal static uint ParityOf16(uint x)
	{
		return (uint)(BitOperations.PopCount(x & 65535U) & 1);
	}

	internal static uint ParityOf32(uint x)
	{
		return (uint)(BitOperations.PopCount(x) & 1);
	}

	internal static void WriteBit(uint[] buf, int i, uint b)
	{
		BitHelper.WriteBitArray(buf, i, b);
	}

	internal static uint ReadBit(uint[] buf, int i)
	{
		return BitHelper.ReadBitArray(buf, i);
	}

	internal static byte ReadBitFromBytes(byte[] buf, int pos)
	{
		int num = pos >> 3;
		int num2 = (pos & 7) ^ 7;
		return (byte)(((int)buf[num] >> num2) & 1);
	}

	internal static byte ReadTwoBits(byte[] buf, int pos)
	{
		int num = pos >> 2;
		int num2 = ((pos << 1) & 6) ^ 6;
		uint num3 = (uint)buf[num] >> num2;
		return (byte)(((num3 & 1U) << 1) | ((num3 & 2U) >> 1));
	}

	internal static uint GetBit(uint x, int pos)
	{
		int num = pos ^ 7;
		return (x >> num) & 1U;
	}

	internal static uint ReadBitArray(uint[] x, int pos)
	{
		return (x[pos >> 5] >> ((pos & 31) ^ 7)) & 1U;
	}

	internal static void WriteBitToBytes(byte[] b, int pos, byte x)
	{
		int num = pos >> 3;
		int num2 = (pos & 7) ^ 7;
		uint num3 = (uint)b[num];
		num3 &= ~(1U << num2);
		num3 |= (uint)((uint)x << num2);
		b[num] = (byte)num3;
	}

	internal static uint WithBit(uint x, int pos, uint v)
	{
		int num = pos ^ 7;
		x &= ~(1U << num);
		x |= v << num;
		return x;
	}

	internal static void WriteBitArray(uint[] x, int pos, uint v)
	{
		int num = pos >> 5;
		int num2 = (pos & 31) ^ 7;
		uint num3 = x[num];
		num3 &= ~(1U << num2);
		num3 |= v << num2;
		x[num] = num3;
	}

	internal static void ClearTail(uint[] buf, int pos)
	{
		if ((pos & 31) != 0)
		{
			buf[pos >> 5] &= BitHelper.TailMask(pos);
		}
	}

	internal static uint TailMask(int x)
	{
		int num = x & -8;
		uint num2 = ~(4294967295U << num);
		int num3 = x & 7;
		if (num3 != 0)
		{
			num2 ^= (uint)((65280U >> num3 & 255U) << num);
		}
		return num2;
	}
}
