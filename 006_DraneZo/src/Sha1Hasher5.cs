/*
 * Computes a SHA-1 digest. ComputeHash passes the data to HashCore, which compresses each full
 * 64-byte block with ProcessBlock and keeps any remainder in buffer. HashFinal pads that
 * remainder, compresses it, and writes the five state words big-endian into 20 bytes. Initialize
 * then resets the length, buffer count and state so the instance can be reused. All the arrays are
 * shared fields, so calls on one instance must not overlap.
 */
using System;

internal sealed class Sha1Hasher5
{
    private uint[] state;
    private ulong processedLength = 0ul;
    private byte[] buffer;
    private int bufferLength = 0;
    private uint[] words;
    private byte[] hashValue;

	internal Sha1Hasher5()
	{
		state = new uint[5];
		buffer = new byte[64];
		words = new uint[80];
		Initialize();
	}

	/// <summary>
	/// Null input throws ArgumentNullException. An empty array hashes as the empty message.
	/// </summary>
	internal byte[] ComputeHash(byte[] data)
	{
		if (data == null)
		{
            throw new ArgumentNullException(StringDecoder2.GetString(1579583231));
		}

		HashCore(data, 0, data.Length);
		hashValue = HashFinal();
		// The reset runs after the digest is taken, so the next call starts from the initial
		// state; each call returns a new array.
		Initialize();
		var result = hashValue;
		return result;
	}

	private void HashCore(byte[] data, int offset, int count)
	{
		if (bufferLength != 0)
		{
			// With strict less-than, input that exactly fills the buffer takes the else branch and
			// is compressed at once.
			if (count < 64 - bufferLength)
			{
				Buffer.BlockCopy(data, offset, buffer, bufferLength, count);
				bufferLength += count;
				return;
			}
			else
			{
				var fill = 64 - bufferLength;
				Buffer.BlockCopy(data, offset, buffer, bufferLength, fill);
				ProcessBlock(buffer, 0);
				bufferLength = 0;
				offset += fill;
				count -= fill;
			}
		}

		// Only whole blocks are processed here. For example, count 150 processes offsets 0 and 64,
		// and the 22 bytes from offset 128 are buffered.
		for (var position = 0; position < count - count % 64; position += 64)
		{
			ProcessBlock(data, offset + position);
		}

		if (count % 64 != 0)
		{
			Buffer.BlockCopy(data, count - count % 64 + offset, buffer, 0, count % 64);
			bufferLength = count % 64;
		}
	}

	private byte[] HashFinal()
	{
		var digest = new byte[20];
		ProcessFinalBlock(buffer, 0, bufferLength);
		for (var wordIndex = 0; wordIndex < 5; wordIndex++)
		{
			for (var byteIndex = 0; byteIndex < 4; byteIndex++)
			{
				digest[wordIndex * 4 + byteIndex] = (byte)(state[wordIndex] >> 8 * (3 - byteIndex));
			}
		}

		return digest;
	}

	private void Initialize()
	{
		processedLength = 0ul;
		bufferLength = 0;
		state[0] = 1732584193;
		state[1] = 0xEFCDAB89;
		state[2] = 0x98BADCFE;
		state[3] = 0x10325476;
		state[4] = 0xC3D2E1F0;
	}

	private void ProcessBlock(byte[] data, int offset)
	{
		// This counts only bytes in full blocks, so it is always a multiple of 64.
		// ProcessFinalBlock adds the buffered remainder.
		processedLength += 64;
		for (var index = 0; index < 16; index++)
		{
            words[index] = (uint)data[offset + 4 * index] << 0x18 | (uint)data[offset + 4 * index + 1] << 0x10 | (uint)data[offset + 4 * index + 2] << 8 | (uint)data[offset + 4 * index + 3];
		}

		for (var index = 16; index < 80; index++)
		{
			// Expands 16 words to 80 by XOR and a left rotation by 1.
			words[index] = (words[index - 3] ^ words[index - 8] ^ words[index - 14] ^ words[index - 16]) << 1 | (words[index - 3] ^ words[index - 8] ^ words[index - 14] ^ words[index - 16]) >> 31;
		}

		uint a = state[0];
		uint b = state[1];
		uint c = state[2];
		uint d = state[3];
		uint e = state[4];
		for (var round = 0; round < 80; round++)
		{
			uint mixed;
			uint constant;
			if (round < 20)
			{
				// This form equals (b & c) | (~b & d), choosing d's bits where b is 0.
				mixed = (c ^ d) & b ^ d;
				constant = 1518500249u;
			}
			else if (round < 40)
			{
				mixed = b ^ c ^ d;
				constant = 1859775393u;
			}
			else if (round < 60)
			{
				mixed = b & c | b & d | c & d;
				constant = 2400959708u;
			}
			else
			{
				mixed = b ^ c ^ d;
				constant = 3395469782u;
			}

			// The term a << 5 | a >> 27 rotates a left by 5, and b << 30 | b >> 2 below rotates b
			// left by 30.
			uint next = (a << 5 | a >> 27) + mixed + e + constant + words[round];
			e = d;
			d = c;
			c = b << 30 | b >> 2;
			b = a;
			a = next;
		}

		state[0] += a;
		state[1] += b;
		state[2] += c;
		state[3] += d;
		state[4] += e;
	}

	private void ProcessFinalBlock(byte[] data, int offset, int count)
	{
		var totalLength = processedLength + (ulong)count;
		// This leaves room for the 0x80 byte and the 8-byte length. A total of 20 bytes gives
		// padding 36 and one 64-byte block. A total of 60 gives −4, which becomes 60, making 128
		// bytes and two blocks. Padding 0 also becomes 64.
		var padding = 56 - (int)(totalLength & 63ul);
		if (padding < 1)
		{
			padding += 64;
		}

		var block = new byte[count + padding + 8];
		for (var index = 0; index < count; index++)
		{
			block[index] = data[index + offset];
		}

		// The 0x80 byte marks the end of the message before the zero fill.
		block[count] = 128;
		for (var index = count + 1; index < count + padding; index++)
		{
			block[index] = 0;
		}

		// The length is written in bits, so the byte count is shifted left by 3.
		var bitLength = totalLength << 3;
		WriteBigEndianLength(bitLength, block, count + padding);
		ProcessBlock(block, 0);
		if (count + padding + 8 == 128)
		{
			ProcessBlock(block, 64);
		}
	}

	/// <summary>
	/// Writes the 8 bytes most significant first.
	/// </summary>
	internal void WriteBigEndianLength(ulong value, byte[] target, int offset)
	{
		target[offset++] = (byte)(value >> 56);
		target[offset++] = (byte)(value >> 48);
		target[offset++] = (byte)(value >> 40);
		target[offset++] = (byte)(value >> 32);
		target[offset++] = (byte)(value >> 24);
		target[offset++] = (byte)(value >> 16);
		target[offset++] = (byte)(value >> 8);
		target[offset] = (byte)value;
	}
}
