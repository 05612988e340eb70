/*
 * Computes SHA-1. ComputeHash passes the input to Update, which hashes whole 64-byte blocks and
 * buffers the rest; FinalizeHash then pads the tail, appends the bit length and emits a 20-byte
 * big-endian digest. The state, buffer and count are instance fields that Initialize resets after
 * each hash, so an instance can be reused but not called from two threads at once.
 */
using System;

internal sealed class Sha1Hasher2
{
	private uint[] state = new uint[5];

	private ulong byteCount;

	private byte[] buffer = new byte[64];

	private int bufferLength;

	private uint[] words = new uint[80];

	private byte[] hash;

	internal Sha1Hasher2()
	{
		Initialize();
	}

	internal byte[] ComputeHash(byte[] data)
	{
		// A null input throws rather than being treated as empty; an empty array still yields a
		// digest.
		if (data == null)
		{
			throw new ArgumentNullException(StringDecoder2.GetString(1580475706));
		}
		Update(data, 0, data.Length);
		hash = FinalizeHash();
		// Resets the instance so the next call starts a fresh digest.
		Initialize();
		return hash;
	}

	private void Update(byte[] data, int offset, int count)
	{
		int num;
		// A partly filled buffer is topped up first; bytes that do not fill it are only appended.
		if (bufferLength != 0)
		{
			if (count < 64 - bufferLength)
			{
				Buffer.BlockCopy(data, offset, buffer, bufferLength, count);
				bufferLength += count;
				return;
			}
			num = 64 - bufferLength;
			Buffer.BlockCopy(data, offset, buffer, bufferLength, num);
			ProcessBlock(buffer, 0);
			bufferLength = 0;
			offset += num;
			count -= num;
		}
		// Hashes whole blocks straight from the input. For example, 150 bytes with an empty buffer
		// hash two blocks of 128 bytes and buffer the last 22.
		for (num = 0; num < count - count % 64; num += 64)
		{
			ProcessBlock(data, offset + num);
		}
		if (count % 64 != 0)
		{
			Buffer.BlockCopy(data, count - count % 64 + offset, buffer, 0, count % 64);
			bufferLength = count % 64;
		}
	}

	private byte[] FinalizeHash()
	{
		byte[] array = new byte[20];
		// byteCount already covers every full block, so only the buffered tail is padded here.
		PadAndProcess(buffer, 0, bufferLength);
		for (int i = 0; i < 5; i++)
		{
			for (int j = 0; j < 4; j++)
			{
				// Each state word is written most significant byte first.
				array[i * 4 + j] = (byte)(state[i] >> 8 * (3 - j));
			}
		}
		return array;
	}

	private void Initialize()
	{
		byteCount = 0uL;
		bufferLength = 0;
		// These are the standard SHA-1 initial values.
		state[0] = 1732584193u;
		state[1] = 4023233417u;
		state[2] = 2562383102u;
		state[3] = 271733878u;
		state[4] = 3285377520u;
	}

	private void ProcessBlock(byte[] data, int offset)
	{
		// byteCount counts whole blocks only; PadAndProcess adds the tail length before its own
		// blocks increase this count.
		byteCount += 64uL;
		for (int i = 0; i < 16; i++)
		{
			// Reads 16 big-endian 32-bit words.
			words[i] = ((uint)data[offset + 4 * i] << 24) | ((uint)data[offset + 4 * i + 1] << 16) | ((uint)data[offset + 4 * i + 2] << 8) | data[offset + 4 * i + 3];
		}
		for (int j = 16; j < 80; j++)
		{
			uint mixed = words[j - 3] ^ words[j - 8] ^ words[j - 14] ^ words[j - 16];
			// Expands the schedule to 80 words, each rotated left by one bit.
			words[j] = (mixed << 1) | (mixed >> 31);
		}
		uint a = state[0];
		uint b = state[1];
		uint c = state[2];
		uint d = state[3];
		uint e = state[4];
		for (int round = 0; round < 80; round++)
		{
			uint f;
			uint k;
			// The four 20-round stages each use their own mixing function and constant.
			if (round < 20)
			{
				f = ((c ^ d) & b) ^ d;
				k = 1518500249u;
			}
			else if (round < 40)
			{
				f = b ^ c ^ d;
				k = 1859775393u;
			}
			else if (round < 60)
			{
				f = (b & c) | (b & d) | (c & d);
				k = 2400959708u;
			}
			else
			{
				f = b ^ c ^ d;
				k = 3395469782u;
			}
			// a is rotated left by 5 bits.
			uint temp = ((a << 5) | (a >> 27)) + f + e + k + words[round];
			e = d;
			d = c;
			// b is rotated left by 30 bits.
			c = (b << 30) | (b >> 2);
			b = a;
			a = temp;
		}
		state[0] += a;
		state[1] += b;
		state[2] += c;
		state[3] += d;
		state[4] += e;
	}

	private void PadAndProcess(byte[] data, int offset, int count)
	{
		ulong num = byteCount + (ulong)count;
		// Sets how many bytes, from the marker to the zeros, bring the total to 56 modulo 64. A
		// 22-byte tail after 128 bytes gives 34, filling one block; a 60-byte tail gives −4 plus
		// 64, which is 60, filling two blocks.
		int num2 = 56 - (int)(num & 0x3F);
		if (num2 < 1)
		{
			num2 += 64;
		}
		byte[] array = new byte[count + num2 + 8];
		for (int i = 0; i < count; i++)
		{
			array[i] = data[i + offset];
		}
		// The 0x80 marker byte follows the message.
		array[count] = 128;
		for (int j = count + 1; j < count + num2; j++)
		{
			array[j] = 0;
		}
		// The length is stored in bits.
		ulong bitLength = num << 3;
		WriteLength(bitLength, array, count + num2);
		ProcessBlock(array, 0);
		// The padding spilled into a second block.
		if (count + num2 + 8 == 128)
		{
			ProcessBlock(array, 64);
		}
	}

	/// <summary>
	/// Writes the 64-bit length big-endian into eight bytes starting at offset.
	/// </summary>
	internal void WriteLength(ulong length, byte[] target, int offset)
	{
		target[offset++] = (byte)(length >> 56);
		target[offset++] = (byte)(length >> 48);
		target[offset++] = (byte)(length >> 40);
		target[offset++] = (byte)(length >> 32);
		target[offset++] = (byte)(length >> 24);
		target[offset++] = (byte)(length >> 16);
		target[offset++] = (byte)(length >> 8);
		target[offset] = (byte)length;
	}
}
