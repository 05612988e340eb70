/*
 * Computes MD4 digests of byte arrays. Update adds bytes to a 64-byte buffer, runs Transform on
 * each full block and tracks the total bit length in count. Finish appends the padding and that
 * length, writes the four state words into digest and then calls Reset. ComputeHash calls Update
 * and then Finish, so any bytes already passed to Update are hashed first.
 */
using System;

internal sealed class HashEngine
{
	/// <summary>
	/// Four chaining words that Reset sets to the standard starting constants and each Transform
	/// adds to.
	/// </summary>
	private uint[] state;

	private byte[] buffer;

	/// <summary>
	/// Message length in bits as one 64-bit value split over two words, low word first.
	/// </summary>
	private uint[] count;

	private uint[] block;

	/// <summary>
	/// Finish returns this array itself, so each later Finish overwrites an array a caller already
	/// holds.
	/// </summary>
	private byte[] digest;

	public HashEngine()
	{
		state = new uint[4];
		count = new uint[2];
		buffer = new byte[64];
		digest = new byte[16];
		block = new uint[16];
		Reset();
	}

	public byte[] ComputeHash(byte[] data)
	{
		return ComputeHash(data, 0, data.Length);
	}

	public byte[] ComputeHash(byte[] data, int offset, int length)
	{
		Update(data, offset, length);
		return Finish();
	}

	private void Reset()
	{
		count[0] = 0u;
		count[1] = 0u;
		state[0] = 0x67452301u;
		state[1] = 0xEFCDAB89u;
		state[2] = 0x98BADCFEu;
		state[3] = 0x10325476u;
		Array.Clear(buffer, 0, 64);
		Array.Clear(block, 0, 16);
	}

	internal void Update(byte[] data, int offset, int length)
	{
		// Number of bytes already waiting in buffer: the bit count divided by 8, modulo 64.
		int index = (int)(count[0] >> 3) & 63;
		count[0] += (uint)(length << 3);
		// If the low word wrapped, carry one into the high word; the shift by 29 adds the top bits
		// of length times 8.
		if (count[0] < length << 3)
		{
			count[1]++;
		}
		count[1] += (uint)(length >> 29);
		int partLength = 64 - index;
		int i = 0;
		// Example: 10 bytes are buffered and 100 arrive; 54 fill the buffer, which is transformed,
		// and the other 46 are too few for a whole block, so they are copied to buffer from index
		// 0.
		if (length >= partLength)
		{
			Array.Copy(data, offset, buffer, index, partLength);
			Transform(state, buffer, 0);
			i = partLength;
			for (; i + 63 < length; i += 64)
			{
				Transform(state, data, offset + i);
			}
			index = 0;
		}
		Array.Copy(data, offset + i, buffer, index, length - i);
	}

	internal byte[] Finish()
	{
		byte[] bits = new byte[8];
		// The bit count is taken before padding because the padding Update calls raise it.
		Encode(bits, count);
		uint index = count[0] >> 3 & 63u;
		// Padding of 1 to 64 bytes brings the length to 56 mod 64, so the 8 length bytes end a
		// block; after 3 bytes, 53 bytes of padding and 8 length bytes make one 64-byte block.
		int padLength = (int)(index < 56u ? 56u - index : 120u - index);
		Update(CreatePadding(padLength), 0, padLength);
		Update(bits, 0, 8);
		Encode(digest, state);
		Reset();
		return digest;
	}

	/// <summary>
	/// Only the first byte is 0x80; the rest stay zero from array creation.
	/// </summary>
	private static byte[] CreatePadding(int length)
	{
		if (length > 0)
		{
			byte[] padding = new byte[length];
			padding[0] = 128;
			return padding;
		}
		return null;
	}

	private static uint F(uint x, uint y, uint z)
	{
		return x & y | ~x & z;
	}

	private static uint G(uint x, uint y, uint z)
	{
		return x & y | x & z | y & z;
	}

	private static uint H(uint x, uint y, uint z)
	{
		return x ^ y ^ z;
	}

	private static uint RotateLeft(uint x, byte shift)
	{
		return x << shift | x >> 32 - shift;
	}

	private static void Round1(ref uint a, uint b, uint c, uint d, uint x, byte shift)
	{
		a += F(b, c, d) + x;
		a = RotateLeft(a, shift);
	}

	private static void Round2(ref uint a, uint b, uint c, uint d, uint x, byte shift)
	{
		a += G(b, c, d) + x + 0x5A827999u;
		a = RotateLeft(a, shift);
	}

	private static void Round3(ref uint a, uint b, uint c, uint d, uint x, byte shift)
	{
		a += H(b, c, d) + x + 0x6ED9EBA1u;
		a = RotateLeft(a, shift);
	}

	/// <summary>
	/// Writes each word low byte first, output.Length divided by 4 words: both count words for
	/// bits, all four state words for digest.
	/// </summary>
	private static void Encode(byte[] output, uint[] input)
	{
		int i = 0;
		int j = 0;
		while (j < output.Length)
		{
			output[j] = (byte)input[i];
			output[j + 1] = (byte)(input[i] >> 8);
			output[j + 2] = (byte)(input[i] >> 16);
			output[j + 3] = (byte)(input[i] >> 24);
			i++;
			j += 4;
		}
	}

	/// <summary>
	/// Reads output.Length words, 64 bytes for block, starting at offset.
	/// </summary>
	private static void Decode(uint[] output, byte[] input, int offset)
	{
		int i = 0;
		int j = offset;
		while (i < output.Length)
		{
			output[i] = input[j] | (uint)input[j + 1] << 8 | (uint)input[j + 2] << 16 | (uint)input[j + 3] << 24;
			i++;
			j += 4;
		}
	}

	/// <summary>
	/// Three rounds of 16 steps, each updating a, b, c, d in turn; round two reads the words column
	/// by column, round three in bit-reversed index order, and the results are added into words.
	/// </summary>
	private void Transform(uint[] words, byte[] data, int offset)
	{
		uint a = words[0];
		uint b = words[1];
		uint c = words[2];
		uint d = words[3];
		Decode(block, data, offset);
		Round1(ref a, b, c, d, block[0], 3);
		Round1(ref d, a, b, c, block[1], 7);
		Round1(ref c, d, a, b, block[2], 11);
		Round1(ref b, c, d, a, block[3], 19);
		Round1(ref a, b, c, d, block[4], 3);
		Round1(ref d, a, b, c, block[5], 7);
		Round1(ref c, d, a, b, block[6], 11);
		Round1(ref b, c, d, a, block[7], 19);
		Round1(ref a, b, c, d, block[8], 3);
		Round1(ref d, a, b, c, block[9], 7);
		Round1(ref c, d, a, b, block[10], 11);
		Round1(ref b, c, d, a, block[11], 19);
		Round1(ref a, b, c, d, block[12], 3);
		Round1(ref d, a, b, c, block[13], 7);
		Round1(ref c, d, a, b, block[14], 11);
		Round1(ref b, c, d, a, block[15], 19);
		Round2(ref a, b, c, d, block[0], 3);
		Round2(ref d, a, b, c, block[4], 5);
		Round2(ref c, d, a, b, block[8], 9);
		Round2(ref b, c, d, a, block[12], 13);
		Round2(ref a, b, c, d, block[1], 3);
		Round2(ref d, a, b, c, block[5], 5);
		Round2(ref c, d, a, b, block[9], 9);
		Round2(ref b, c, d, a, block[13], 13);
		Round2(ref a, b, c, d, block[2], 3);
		Round2(ref d, a, b, c, block[6], 5);
		Round2(ref c, d, a, b, block[10], 9);
		Round2(ref b, c, d, a, block[14], 13);
		Round2(ref a, b, c, d, block[3], 3);
		Round2(ref d, a, b, c, block[7], 5);
		Round2(ref c, d, a, b, block[11], 9);
		Round2(ref b, c, d, a, block[15], 13);
		Round3(ref a, b, c, d, block[0], 3);
		Round3(ref d, a, b, c, block[8], 9);
		Round3(ref c, d, a, b, block[4], 11);
		Round3(ref b, c, d, a, block[12], 15);
		Round3(ref a, b, c, d, block[2], 3);
		Round3(ref d, a, b, c, block[10], 9);
		Round3(ref c, d, a, b, block[6], 11);
		Round3(ref b, c, d, a, block[14], 15);
		Round3(ref a, b, c, d, block[1], 3);
		Round3(ref d, a, b, c, block[9], 9);
		Round3(ref c, d, a, b, block[5], 11);
		Round3(ref b, c, d, a, block[13], 15);
		Round3(ref a, b, c, d, block[3], 3);
		Round3(ref d, a, b, c, block[11], 9);
		Round3(ref c, d, a, b, block[7], 11);
		Round3(ref b, c, d, a, block[15], 15);
		words[0] += a;
		words[1] += b;
		words[2] += c;
		words[3] += d;
	}
}
