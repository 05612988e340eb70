/*
 * Computes a SHA-256 digest in one call. ComputeHash feeds the input to AppendData, which runs
 * whole 64-byte blocks through ProcessBlock and keeps any tail in buffer. FinalizeHash then pads
 * that tail with the bit length and writes out the eight state words big-endian. buffer,
 * bufferLength, processedBytes and state carry progress between these steps. processedBytes counts
 * only bytes from completed blocks.
 */
using System;
using System.Collections.Generic;

internal sealed partial class Sha256Hasher
{
	private byte[] buffer;

	private int bufferLength;

	private long processedBytes;

	private byte[] hashValue;

	private uint[] state;

	private static readonly uint[] RoundConstants;

	public byte[] ComputeHash(byte[] data)
	{
		if (data == null)
		{
			throw new ArgumentNullException(StringTable5.Lookup(-845124734));
		}
		AppendData(data, 0, data.Length);
		hashValue = FinalizeHash();
		// The digest is copied before egij() runs, so the caller gets an array separate from the
		// hashValue field.
		byte[] result = (byte[])hashValue.Clone();
		egij();
		return result;
	}

	private void AppendData(byte[] data, int offset, int count)
	{
		int num;
		// A partial block is topped up first. With bufferLength 10 and count 100, 54 bytes finish
		// that block and the remaining 46 are buffered.
		if (bufferLength > 0)
		{
			if (count < 64 - bufferLength)
			{
				Array.Copy(data, offset, buffer, bufferLength, count);
				bufferLength += count;
				return;
			}
			num = 64 - bufferLength;
			Array.Copy(data, offset, buffer, bufferLength, num);
			ProcessBlock(buffer, 0);
			processedBytes += 64L;
			bufferLength = 0;
			offset += num;
			count -= num;
		}
		num = 0;
		// Only whole blocks are hashed straight from data, so count 150 hashes 128 bytes and
		// leaves 22 for the buffer.
		while (num < count - count % 64)
		{
			ProcessBlock(data, offset + num);
			processedBytes += 64L;
			num += 64;
		}
		int num2 = count % 64;
		if (num2 != 0)
		{
			Array.Copy(data, count - num2 + offset, buffer, 0, num2);
			bufferLength = num2;
		}
	}

	private byte[] FinalizeHash()
	{
		return PadAndDigest(buffer, 0, bufferLength);
	}

	private void ProcessBlock(byte[] data, int offset)
	{
		int num = default(int);
		uint[] words = new uint[64];
		uint hashA = state[0];
		uint hashE;
		uint hashB = state[1];
		uint hashC = state[2];
		uint hashF;
		uint hashG;
		uint hashD = state[3];
		hashE = state[4];
		hashF = state[5];
		hashG = state[6];
		uint hashH = state[7];
		uint[] array2 = BytesToUInt32BigEndian(data, offset, 64);
		Array.Copy(array2, 0, words, 0, array2.Length);
		num = 16;
		while (num < 64)
		{
			// Expands the 16 input words to 64 with the SHA-256 small sigma functions. The steps
			// rely on uint addition wrapping modulo 2^32.
			words[num] = (((words[num - 2] >> 17) | (words[num - 2] << 15)) ^ ((words[num - 2] >> 19) | (words[num - 2] << 13)) ^ (words[num - 2] >> 10)) + words[num - 7] + (((words[num - 15] >> 7) | (words[num - 15] << 25)) ^ ((words[num - 15] >> 18) | (words[num - 15] << 14)) ^ (words[num - 15] >> 3)) + words[num - 16];
			num++;
		}
		num = 0;
		while (num < 64)
		{
			uint temp1 = hashH + (((hashE >> 6) | (hashE << 26)) ^ ((hashE >> 11) | (hashE << 21)) ^ ((hashE >> 25) | (hashE << 7))) + ((hashE & hashF) ^ (~hashE & hashG)) + RoundConstants[num] + words[num];
			uint temp2 = (((hashA >> 2) | (hashA << 30)) ^ ((hashA >> 13) | (hashA << 19)) ^ ((hashA >> 22) | (hashA << 10))) + ((hashA & hashB) ^ (hashA & hashC) ^ (hashB & hashC));
			hashH = hashG;
			hashG = hashF;
			hashF = hashE;
			hashE = hashD + temp1;
			hashD = hashC;
			hashC = hashB;
			hashB = hashA;
			hashA = temp1 + temp2;
			num++;
		}
		// Adding into state chains each block onto the result of the previous one.
		state[0] += hashA;
		state[1] += hashB;
		state[2] += hashC;
		state[3] += hashD;
		state[4] += hashE;
		state[5] += hashF;
		state[6] += hashG;
		state[7] += hashH;
	}

	private byte[] PadAndDigest(byte[] data, int offset, int count)
	{
		ProcessFinalBlocks(data, offset, count);
		List<byte> list = new List<byte>();
		uint[] array = state;
		foreach (uint item in array)
		{
			byte[] collection = UInt32ToBytesBigEndian(new uint[1] { item }, 0, 1);
			list.AddRange(collection);
		}
		return list.ToArray();
	}

	private void ProcessFinalBlocks(byte[] data, int offset, int count)
	{
		// processedBytes is a multiple of 64, so num starts as count itself. The padding, which
		// begins with the 128 marker byte, is sized so that the 8-byte length ends the array.
		// Count 3 gives 53 padding bytes and one block. Count 56 gives 0, which is raised to 64,
		// so the array is 128 bytes and two blocks are hashed.
		int num = (int)((long)count + processedBytes & 0x3F);
		num = 56 - num;
		if (num < 1)
		{
			num += 64;
		}
		byte[] array = new byte[count + num + 8];
		Array.Copy(data, offset, array, 0, count);
		array[count] = 128;
		// The length is stored in bits, so 3 bytes in total become 24.
		ulong num2 = (ulong)processedBytes + (ulong)count;
		num2 *= 8uL;
		Array.Copy(UInt64ToBytesBigEndian(new ulong[1] { num2 }, 0, 1), 0, array, array.Length - 8, 8);
		ProcessBlock(array, 0);
		if (array.Length == 128)
		{
			ProcessBlock(array, 64);
		}
	}

	private static uint[] BytesToUInt32BigEndian(byte[] data, int offset, int count)
	{
		if (count + offset > data.Length)
		{
			throw new ArgumentException(StringTable5.Lookup(-844736455));
		}
		if (count % 4 != 0)
		{
			throw new ArgumentException(StringTable5.Lookup(-844736312));
		}
		// Packs each group of four bytes most significant first, so 0x01, 0x02, 0x03, 0x04 become
		// 0x01020304.
		uint[] array = new uint[count / 4];
		int num = 0;
		int num2 = offset;
		while (num < array.Length)
		{
			array[num] = (uint)(((data[num2++] & 0xFF) << 24) | ((data[num2++] & 0xFF) << 16) | ((data[num2++] & 0xFF) << 8)) | (uint)(data[num2++] & 0xFF);
			num++;
		}
		return array;
	}

	private static byte[] UInt64ToBytesBigEndian(ulong[] values, int offset, int count)
	{
		if (count + offset > values.Length)
		{
			throw new ArgumentException(StringTable5.Lookup(-844736293));
		}
		// 268435455 is the largest count whose count * 8, 2147483640, still fits in an int.
		if (count > 268435455)
		{
			throw new ArgumentOutOfRangeException(StringTable5.Lookup(-845124713));
		}
		byte[] array = new byte[count * 8];
		for (int i = offset; i < offset + count; i++)
		{
			for (int j = 0; j < 8; j++)
			{
				// Writing byte j at index 7 - j puts the least significant byte last, so 24
				// becomes seven zero bytes followed by 0x18.
				array[(i - offset) * 8 + (7 - j)] = (byte)(values[i] >> j * 8);
			}
		}
		return array;
	}

	private static byte[] UInt32ToBytesBigEndian(uint[] values, int offset, int count)
	{
		if (count + offset > values.Length)
		{
			throw new ArgumentException(StringTable5.Lookup(-844736455));
		}
		// 536870911 times 4 is 2147483644, which still fits in an int.
		if (count > 536870911)
		{
			throw new ArgumentOutOfRangeException(StringTable5.Lookup(-845124708));
		}
		byte[] array = new byte[count * 4];
		for (int i = offset; i < offset + count; i++)
		{
			for (int j = 0; j < 4; j++)
			{
				array[(i - offset) * 4 + (3 - j)] = (byte)(values[i] >> j * 8);
			}
		}
		return array;
	}
}
