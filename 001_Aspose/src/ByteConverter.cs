/*
 * Converts between integers and little-endian byte arrays, lowest byte first, so
 * IntToBytes(0x01020304) gives {4, 3, 2, 1} and BytesToUInt on that array at offset 0 gives
 * 0x01020304 back. The readers use bytes offset through offset+3 (or offset+7) with no check of
 * their own, so a short array throws IndexOutOfRangeException.
 */
using System;

	internal sealed class ByteConverter
	{
		internal ByteConverter()
		{
		}

		internal byte[] IntToBytes(int i)
		{
			return new byte[]
			{
				(byte)i,
				(byte)(i >> 8),
				(byte)(i >> 16),
				(byte)(i >> 24)
			};
		}

		internal uint BytesToUInt(byte[] bytes, int offset)
		{
			return Convert.ToUInt32(bytes[offset]) | (uint)((uint)Convert.ToUInt32(bytes[offset + 1]) << 8) | (uint)((uint)Convert.ToUInt32(bytes[offset + 2]) << 16) | (uint)((uint)Convert.ToUInt32(bytes[offset + 3]) << 24);
		}

		internal byte[] LongToBytes(ulong i)
		{
			return new byte[]
			{
				(byte)i,
				(byte)(i >> 8),
				(byte)(i >> 16),
				(byte)(i >> 24),
				(byte)(i >> 32),
				(byte)(i >> 40),
				(byte)(i >> 48),
				(byte)(i >> 56)
			};
		}

		internal ulong BytesToULong(byte[] bytes, int offset)
		{
			return Convert.ToUInt64(bytes[offset]) | (ulong)((ulong)Convert.ToUInt64(bytes[offset + 1]) << 8) | (ulong)((ulong)Convert.ToUInt64(bytes[offset + 2]) << 16) | (ulong)((ulong)Convert.ToUInt64(bytes[offset + 3]) << 24) | (ulong)((ulong)Convert.ToUInt64(bytes[offset + 4]) << 32) | (ulong)((ulong)Convert.ToUInt64(bytes[offset + 5]) << 40) | (ulong)((ulong)Convert.ToUInt64(bytes[offset + 6]) << 48) | (ulong)((ulong)Convert.ToUInt64(bytes[offset + 7]) << 56);
		}

		internal uint[] BytesToUIntArray(byte[] bytes, int offset, int length)
		{
			uint[] array = new uint[length];
			for (int i = 0; i < length; i++)
			{
				// Element i starts 4*i bytes past offset, so length values read 4*length bytes;
				// for example, length 3 at offset 2 reads bytes 2 through 13.
				array[i] = this.BytesToUInt(bytes, offset + 4 * i);
			}
			return array;
		}
	}
