/*
 * Static bit and byte helpers that pack bool arrays through BitArray, clamp ints to a byte or bit
 * range, and read or write 16-, 24-, 32- and 64-bit integers in big- or little-endian order on
 * byte arrays or IBinaryBuffer. Offsets are not checked, so callers must leave enough room after
 * them.
 */
using System;
using System.Collections;

internal static class PixelMath
{
	public static int ShiftLeft9(int value)
	{
		return value << 9;
	}

	public static byte TestBit(int value, int bit)
	{
		// Returns 1 when the given bit of value is set, else 0; bit 0 is the lowest.
		return ((value & (1 << bit)) != 0) ? ((byte)1) : ((byte)0);
	}

	public static byte[] PackBitsToBytes(bool[] bits)
	{
		// BitArray maps element 0 to the lowest bit, so {true, false, true} gives 5; more than
		// eight bits do not fit the one-byte array and CopyTo throws.
		byte[] result = new byte[1];
		new BitArray(bits).CopyTo(result, 0);
		return result;
	}

	public static int PackBitsToInt(bool[] bits)
	{
		// Same packing into one int, so up to 32 bits fit; with 32 bits and the last one set, the
		// result is negative.
		int[] result = new int[1];
		new BitArray(bits).CopyTo(result, 0);
		return result[0];
	}

	public static int PackBitRangeToInt(BitArray bits, int offset, int length, bool flag)
	{
		int end = offset + length;
		// A range running past the end of bits returns 0 instead of throwing.
		if (end > bits.Count)
		{
			return 0;
		}
		bool[] slice = new bool[length];
		for (int i = offset; i < end; i++)
		{
			slice[i - offset] = bits[i];
		}
		return PackBitsToInt(slice);
	}

	public static int PackBitSliceToInt(BitArray bits, int offset, int length)
	{
		return PackBitRangeToInt(bits, offset, length, false);
	}

	public static byte ClampToByte(int value)
	{
		// Values 0 to 255 pass through; otherwise -value >> 31 is -1 for positives, giving 255,
		// and 0 for negatives, so 300 becomes 255 and -5 becomes 0.
		return ((value & -256) == 0) ? ((byte)value) : ((byte)(-value >> 31));
	}

	public static long MaskLowBits(int value, int bits)
	{
		// A value with no bits set above the low bits count is returned as its unsigned 32-bit
		// form.
		if ((value & ~((1 << bits) - 1)) == 0)
		{
			return 0xFFFFFFFFL & value;
		}
		ulong num = 0xFFFFFFFFuL;
		int num2 = value;
		int num3 = (1 << bits) - 1;
		// Otherwise positives clamp to the mask and negatives to 0: with bits = 4, 20 gives 15 and
		// -3 gives 0.
		return (long)num & (-num2 >> 31 & num3);
	}

	public static void WriteBigEndianInt32At(byte[] buffer, int value, int offset)
	{
		// Most significant byte first: 0x11223344 is written as 11 22 33 44.
		buffer[offset] = (byte)(value >> 24);
		buffer[offset + 1] = (byte)(value >> 16);
		buffer[offset + 2] = (byte)(value >> 8);
		buffer[offset + 3] = (byte)value;
	}

	public static void WriteBigEndianInt32ToBuffer(IBinaryBuffer buffer, int value, int offset)
	{
		buffer[offset] = (byte)(value >> 24);
		buffer[offset + 1] = (byte)(value >> 16);
		buffer[offset + 2] = (byte)(value >> 8);
		buffer[offset + 3] = (byte)value;
	}

	public static void WriteBigEndianInt32(byte[] buffer, int value)
	{
		WriteBigEndianInt32At(buffer, value, 0);
	}

	public static void CopyFourBytes(byte[] target, byte[] source, int targetOffset, int sourceOffset)
	{
		for (int i = 0; i < 4; i++)
		{
			target[targetOffset + i] = source[sourceOffset + i];
		}
	}

	public static void CopyFourBytesBetweenBuffers(IBinaryBuffer target, IBinaryBuffer source, int targetOffset, int sourceOffset)
	{
		for (int i = 0; i < 4; i++)
		{
			target[targetOffset + i] = source[sourceOffset + i];
		}
	}

	public static void CopyFourBytesToOffset(byte[] target, byte[] source, int targetOffset)
	{
		for (int i = 0; i < 4; i++)
		{
			target[targetOffset + i] = source[i];
		}
	}

	public static void CopyFirstFourBytes(byte[] target, byte[] source)
	{
		for (int i = 0; i < 4; i++)
		{
			target[i] = source[i];
		}
	}

	public static void WriteLittleEndianInt32ToBuffer(IBinaryBuffer buffer, int value, int offset)
	{
		// Least significant byte at offset: 0x11223344 is written as 44 33 22 11.
		buffer[offset + 3] = (byte)(value >> 24);
		buffer[offset + 2] = (byte)(value >> 16);
		buffer[offset + 1] = (byte)(value >> 8);
		buffer[offset] = (byte)value;
	}

	public static void WriteLittleEndianInt32At(byte[] buffer, int value, int offset)
	{
		buffer[offset + 3] = (byte)(value >> 24);
		buffer[offset + 2] = (byte)(value >> 16);
		buffer[offset + 1] = (byte)(value >> 8);
		buffer[offset] = (byte)value;
	}

	public static void WriteLittleEndianInt32(byte[] buffer, int value)
	{
		buffer[3] = (byte)(value >> 24);
		buffer[2] = (byte)(value >> 16);
		buffer[1] = (byte)(value >> 8);
		buffer[0] = (byte)value;
	}

	public static void WriteBigEndianInt64At(byte[] buffer, ulong value, int offset)
	{
		buffer[offset] = (byte)(value >> 56);
		buffer[offset + 1] = (byte)(value >> 48);
		buffer[offset + 2] = (byte)(value >> 40);
		buffer[offset + 3] = (byte)(value >> 32);
		buffer[offset + 4] = (byte)(value >> 24);
		buffer[offset + 5] = (byte)(value >> 16);
		buffer[offset + 6] = (byte)(value >> 8);
		buffer[offset + 7] = (byte)value;
	}

	public static void WriteBigEndianInt64(byte[] buffer, ulong value)
	{
		WriteBigEndianInt64At(buffer, value, 0);
	}

	public static byte[] ToBigEndianBytes(int value)
	{
		byte[] array = new byte[4];
		WriteBigEndianInt32(array, value);
		return array;
	}

	public static byte[] ToLittleEndianBytes(int value)
	{
		byte[] array = new byte[4];
		WriteLittleEndianInt32(array, value);
		return array;
	}

	public static int PackBytesToInt32(int b0, int b1, int b2, int b3)
	{
		// Arguments are not masked, so each must be 0 to 255 or its bits spill into the
		// neighbouring byte.
		return (b0 << 24) | (b1 << 16) | (b2 << 8) | b3;
	}

	public static int ReadBigEndianInt16At(byte[] buffer, int offset)
	{
		// Bytes promote to non-negative ints, so the 16- and 24-bit reads are unsigned, while the
		// 32-bit reads are negative when the top byte is 0x80 or more.
		return (buffer[offset] << 8) | buffer[offset + 1];
	}

	public static int ReadBigEndianInt16(byte[] buffer)
	{
		return ReadBigEndianInt16At(buffer, 0);
	}

	public static int ReadBigEndianInt24At(byte[] buffer, int offset)
	{
		return (buffer[offset] << 16) | (buffer[offset + 1] << 8) | buffer[offset + 2];
	}

	public static int ReadBigEndianInt24(byte[] buffer)
	{
		return ReadBigEndianInt24At(buffer, 0);
	}

	public static int ReadBigEndianInt32At(byte[] buffer, int offset)
	{
		return (buffer[offset] << 24) | (buffer[offset + 1] << 16) | (buffer[offset + 2] << 8) | buffer[offset + 3];
	}

	public static int ReadBigEndianInt32(byte[] buffer)
	{
		return ReadBigEndianInt32At(buffer, 0);
	}

	public static long ReadBigEndianInt64At(byte[] buffer, int offset)
	{
		// Each byte is cast to long before shifting, because an int shift count is taken modulo 32
		// and would put high bytes in the wrong place.
		return ((long)buffer[offset] << 56) | ((long)buffer[offset + 1] << 48) | ((long)buffer[offset + 2] << 40) | ((long)buffer[offset + 3] << 32) | ((long)buffer[offset + 4] << 24) | ((long)buffer[offset + 5] << 16) | ((long)buffer[offset + 6] << 8) | buffer[offset + 7];
	}

	public static long ReadBigEndianInt64(byte[] buffer)
	{
		return ReadBigEndianInt64At(buffer, 0);
	}

	public static int ReverseBytes32(int value)
	{
		// The final & 0xFF removes the sign bits that >> 24 copies down from a negative value;
		// 0x11223344 becomes 0x44332211.
		return ((value & 0xFF) << 24) | ((value & 0xFF00) << 8) | ((value & 0xFF0000) >> 8) | ((value >> 24) & 0xFF);
	}

	public static int ReadLittleEndianInt16At(byte[] buffer, int offset)
	{
		return (buffer[offset + 1] << 8) | buffer[offset];
	}

	public static int ReadLittleEndianInt16(byte[] buffer)
	{
		return ReadLittleEndianInt16At(buffer, 0);
	}

	public static int ReadLittleEndianInt24At(byte[] buffer, int offset)
	{
		return (buffer[offset + 2] << 16) | (buffer[offset + 1] << 8) | buffer[offset];
	}

	public static int ReadLittleEndianInt24(byte[] buffer)
	{
		return ReadLittleEndianInt24At(buffer, 0);
	}

	public static int ReadLittleEndianInt32FromBuffer(IBinaryBuffer buffer, int offset)
	{
		// Same byte order as ReadLittleEndianInt32At, read through the IBinaryBuffer indexer.
		return (buffer[offset + 3] << 24) | (buffer[offset + 2] << 16) | (buffer[offset + 1] << 8) | buffer[offset];
	}

	public static int ReadLittleEndianInt32At(byte[] buffer, int offset)
	{
		return (buffer[offset + 3] << 24) | (buffer[offset + 2] << 16) | (buffer[offset + 1] << 8) | buffer[offset];
	}

	public static int ReadLittleEndianInt32(byte[] buffer)
	{
		return ReadLittleEndianInt32At(buffer, 0);
	}

	public static long ReadLittleEndianInt64At(byte[] buffer, int offset)
	{
		return ((long)buffer[offset + 7] << 56) | ((long)buffer[offset + 6] << 48) | ((long)buffer[offset + 5] << 40) | ((long)buffer[offset + 4] << 32) | ((long)buffer[offset + 3] << 24) | ((long)buffer[offset + 2] << 16) | ((long)buffer[offset + 1] << 8) | buffer[offset];
	}

	public static long ReadLittleEndianInt64(byte[] buffer)
	{
		return ReadLittleEndianInt64At(buffer, 0);
	}

	public static int ReadByteAt(byte[] buffer, int offset)
	{
		return buffer[offset];
	}

	public static int ReadByte(byte[] buffer)
	{
		return ReadByteAt(buffer, 0);
	}

	public static int ReplicateByteToInt32(int value)
	{
		// 16843009 is 0x01010101, so 0xAB becomes 0xABABABAB; values above 255 overlap between
		// bytes.
		return value * 16843009;
	}

	public static int LookupTableValue(bool inverted, byte index)
	{
		if (inverted)
		{
			// The inverted case mirrors the index, so index 10 reads entry 245.
			return CodecTables.CodecShortTable03[255 - index];
		}
		return CodecTables.CodecShortTable03[index];
	}
}
