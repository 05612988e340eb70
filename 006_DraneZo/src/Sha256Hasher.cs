/*
 * Computes SHA-256 over data fed in chunks of any size. HashCore compresses each full 64-byte
 * block as it arrives, keeps leftover bytes in buffer and counts compressed bytes in
 * processedLength. HashFinal pads the leftover with the bit length and returns the eight state
 * words as 32 bytes.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;

internal sealed partial class Sha256Hasher : HashAlgorithm
{
	private byte[] buffer;

	private int bufferLength;

	private long processedLength;

	private uint[] state;

	private static uint[] roundConstants;

	protected override void HashCore(byte[] array, int offset, int count)
	{
		if (bufferLength > 0)
		{
			// A chunk that leaves the partial block short is only appended; one that completes it
			// compresses the buffer first.
			if (count < 64 - bufferLength)
			{
				Array.Copy(array, offset, buffer, bufferLength, count);
				bufferLength += count;
				return;
			}
			int fill = 64 - bufferLength;
			Array.Copy(array, offset, buffer, bufferLength, fill);
			ProcessBlock(buffer, 0);
			processedLength += 64L;
			bufferLength = 0;
			offset += fill;
			count -= fill;
		}
		// Whole blocks are compressed straight from the caller's array; count - count % 64 stops
		// before the tail.
		for (int i = 0; i < count - count % 64; i += 64)
		{
			ProcessBlock(array, offset + i);
			processedLength += 64L;
		}
		int rest = count % 64;
		if (rest != 0)
		{
			// The tail starts at offset + count - rest: offset 0 and count 100 copy bytes 64 to 99
			// into buffer.
			Array.Copy(array, count - rest + offset, buffer, 0, rest);
			bufferLength = rest;
		}
	}

	protected override byte[] HashFinal()
	{
		return FinishHash(buffer, 0, bufferLength);
	}

	/// <summary>
	/// Loads 16 big-endian words, expands them to a 64-word schedule, runs 64 rounds on eight
	/// working words and adds them back into state.
	/// </summary>
	private void ProcessBlock(byte[] data, int offset)
	{
		uint[] schedule = new uint[64];
		uint wa = state[0];
		uint wb = state[1];
		uint wc = state[2];
		uint wd = state[3];
		uint we = state[4];
		uint wf = state[5];
		uint wg = state[6];
		uint wh = state[7];
		uint[] words = ToWords(data, offset, 64);
		Array.Copy(words, 0, schedule, 0, words.Length);
		for (int i = 16; i < 64; i++)
		{
			schedule[i] = (((schedule[i - 2] >> 17) | (schedule[i - 2] << 15)) ^ ((schedule[i - 2] >> 19) | (schedule[i - 2] << 13)) ^ (schedule[i - 2] >> 10)) + schedule[i - 7] + (((schedule[i - 15] >> 7) | (schedule[i - 15] << 25)) ^ ((schedule[i - 15] >> 18) | (schedule[i - 15] << 14)) ^ (schedule[i - 15] >> 3)) + schedule[i - 16];
		}
		for (int i = 0; i < 64; i++)
		{
			uint temp1 = wh + (((we >> 6) | (we << 26)) ^ ((we >> 11) | (we << 21)) ^ ((we >> 25) | (we << 7))) + ((we & wf) ^ (~we & wg)) + roundConstants[i] + schedule[i];
			uint temp2 = (((wa >> 2) | (wa << 30)) ^ ((wa >> 13) | (wa << 19)) ^ ((wa >> 22) | (wa << 10))) + ((wa & wb) ^ (wa & wc) ^ (wb & wc));
			wh = wg;
			wg = wf;
			wf = we;
			we = wd + temp1;
			wd = wc;
			wc = wb;
			wb = wa;
			wa = temp1 + temp2;
		}
		state[0] += wa;
		state[1] += wb;
		state[2] += wc;
		state[3] += wd;
		state[4] += we;
		state[5] += wf;
		state[6] += wg;
		state[7] += wh;
	}

	private byte[] FinishHash(byte[] data, int offset, int count)
	{
		Pad(data, offset, count);
		List<byte> result = new List<byte>();
		// Each word is written big-endian, four bytes apiece.
		foreach (uint word in state)
		{
			byte[] bytes = ToBytes(new uint[1] { word }, 0, 1);
			result.AddRange(bytes);
		}
		return result.ToArray();
	}

	private void Pad(byte[] data, int offset, int count)
	{
		// Sizes the padding, including the 0x80 byte, to end 8 bytes before a block boundary: 10
		// leftover bytes give padding 46 and a 64-byte array; 60 give 56 - 60 < 1, so padding 60
		// and 128 bytes.
		int padding = (int)((ulong)((long)count + processedLength) & 0x3FL);
		if ((padding = 56 - padding) < 1)
		{
			padding += 64;
		}
		byte[] array = new byte[count + padding + 8];
		Array.Copy(data, offset, array, 0, count);
		array[count] = 128;
		// The last 8 bytes hold the total message length in bits, big-endian.
		ulong value = ((ulong)processedLength + (ulong)count) * 8uL;
		Array.Copy(ToBytes(new ulong[1] { value }, 0, 1), 0, array, array.Length - 8, 8);
		ProcessBlock(array, 0);
		// count is under 64, so the array is 64 or 128 bytes; only the latter needs a second
		// block.
		if (array.Length == 128)
		{
			ProcessBlock(array, 64);
		}
	}

	/// <summary>
	/// Packs each four bytes into one word, first byte most significant; count must be a multiple
	/// of 4 within the array.
	/// </summary>
	private static uint[] ToWords(byte[] data, int offset, int count)
	{
		if (count + offset > data.Length)
		{
			throw new ArgumentException(StringDecoder2.GetString(1580726746));
		}
		if (count % 4 != 0)
		{
			throw new ArgumentException(StringDecoder2.GetString(1580726757));
		}
		uint[] array = new uint[count / 4];
		int index = 0;
		int source = offset;
		for (index = 0; index < array.Length; index++)
		{
			array[index] = (uint)((((data[source++] & 0xFF) << 24) | ((data[source++] & 0xFF) << 16) | ((data[source++] & 0xFF) << 8)) | (data[source++] & 0xFF));
		}
		return array;
	}

	private static byte[] ToBytes(ulong[] data, int offset, int count)
	{
		if (count + offset > data.Length)
		{
			throw new ArgumentException(StringDecoder2.GetString(1580726776));
		}
		if (count > 268435455)
		{
			throw new ArgumentOutOfRangeException(StringDecoder2.GetString(1580726696));
		}
		byte[] array = new byte[count * 8];
		for (int i = offset; i < offset + count; i++)
		{
			for (int j = 0; j < 8; j++)
			{
				array[(i - offset) * 8 + (7 - j)] = (byte)(data[i] >> j * 8);
			}
		}
		return array;
	}

	private static byte[] ToBytes(uint[] data, int offset, int count)
	{
		if (count + offset > data.Length)
		{
			throw new ArgumentException(StringDecoder2.GetString(1580726746));
		}
		if (count > 536870911)
		{
			throw new ArgumentOutOfRangeException(StringDecoder2.GetString(1580726717));
		}
		byte[] array = new byte[count * 4];
		for (int i = offset; i < offset + count; i++)
		{
			for (int j = 0; j < 4; j++)
			{
				array[(i - offset) * 4 + (3 - j)] = (byte)(data[i] >> j * 8);
			}
		}
		return array;
	}
}
