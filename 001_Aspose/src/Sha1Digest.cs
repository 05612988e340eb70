/*
 * Computes a SHA-1 digest incrementally. Bytes are packed big-endian into 32-bit words, and
 * ProcessBlock folds each 16-word block into the chaining values h1–h5. DoFinal pads the input,
 * appends the bit length, writes the 20-byte result and resets, so an instance can be reused. Copy
 * and Restore duplicate the whole state to fork or rewind a running hash.
 */
using System;

internal sealed class Sha1Digest
{
	/// <summary>
	/// Holds the bytes of a word that is not yet complete. Between calls wordBufferOffset counts
	/// them and stays in the range 0 to 3.
	/// </summary>
	private byte[] wordBuffer;

	private int wordBufferOffset;

	/// <summary>
	/// Total input bytes since Reset, which Finish turns into the appended bit length.
	/// </summary>
	private long byteCount;

	private uint h1;

	private uint h2;

	private uint h3;

	private uint h4;

	private uint h5;

	/// <summary>
	/// Number of words of the current 16-word block already stored in words.
	/// </summary>
	private int wordOffset;

	/// <summary>
	/// Message schedule: entries 0–15 come from the input, and 16–79 are derived in ProcessBlock.
	/// </summary>
	private uint[] words = new uint[80];

	public Sha1Digest()
	{
		wordBuffer = new byte[4];
		Reset();
	}

	public Sha1Digest(Sha1Digest other)
	{
		CopyState(other);
	}

	public void Update(byte b)
	{
		wordBuffer[wordBufferOffset++] = b;
		if (wordBufferOffset == wordBuffer.Length)
		{
			ProcessWord(wordBuffer, 0);
			wordBufferOffset = 0;
		}
		byteCount++;
	}

	public void Update(byte[] array, int inOff, int len)
	{
		// A negative length is treated as empty input.
		if (len < 0)
		{
			len = 0;
		}
		int num = 0;
		// Works in three phases: finish a pending partial word, hash whole words straight from
		// array, then buffer the tail. For example, with 1 byte pending and len 10, 3 bytes
		// complete the word and limit becomes ((10-3) & -4) + 3 = 7. Bytes 3–6 then form one word
		// and 3 bytes stay buffered.
		if (wordBufferOffset != 0)
		{
			while (num < len)
			{
				wordBuffer[wordBufferOffset++] = array[inOff + num++];
				if (wordBufferOffset == 4)
				{
					ProcessWord(wordBuffer, 0);
					wordBufferOffset = 0;
					break;
				}
			}
		}
		int limit = ((len - num) & -4) + num;
		while (num < limit)
		{
			ProcessWord(array, inOff + num);
			num += 4;
		}
		while (num < len)
		{
			wordBuffer[wordBufferOffset++] = array[inOff + num++];
		}
		byteCount += len;
	}

	public void Finish()
	{
		// The length is captured before padding so that padding bytes are not counted.
		long bitLength = byteCount << 3;
		// The 0x80 marker is followed by zero bytes up to the next word boundary.
		Update((byte)128);
		while (wordBufferOffset != 0)
		{
			Update((byte)0);
		}
		// ProcessLength places the 64-bit length in words 14 and 15, and ProcessBlock then hashes
		// the final block.
		ProcessLength(bitLength);
		ProcessBlock();
	}

	public int GetByteLength()
	{
		return 64;
	}

	private void CopyState(Sha1Digest other)
	{
		wordBuffer = new byte[other.wordBuffer.Length];
		Buffer.BlockCopy(other.wordBuffer, 0, wordBuffer, 0, other.wordBuffer.Length);
		wordBufferOffset = other.wordBufferOffset;
		byteCount = other.byteCount;
		h1 = other.h1;
		h2 = other.h2;
		h3 = other.h3;
		h4 = other.h4;
		h5 = other.h5;
		// The destination words array already exists from the field initializer, so it is copied
		// into rather than reallocated.
		Array.Copy(other.words, 0, words, 0, other.words.Length);
		wordOffset = other.wordOffset;
	}

	public int GetDigestLength()
	{
		return 20;
	}

	public void ProcessWord(byte[] bs, int ip)
	{
		words[wordOffset] = BigEndianToUInt32(bs, ip);
		int num = wordOffset + 1;
		wordOffset = num;
		if (num == 16)
		{
			ProcessBlock();
		}
	}

	public void ProcessLength(long word)
	{
		// With 15 words filled there is no room for the two length words. That block is hashed
		// first with its last word still zero, and the length goes into a fresh block.
		if (wordOffset > 14)
		{
			ProcessBlock();
		}
		words[14] = (uint)(word >> 32);
		words[15] = (uint)word;
	}

	/// <summary>
	/// Writes 20 bytes starting at ip, so bs needs room up to ip + 20, then resets for the next
	/// message.
	/// </summary>
	public int DoFinal(byte[] bs, int ip)
	{
		Finish();
		UInt32ToBigEndian(h1, bs, ip);
		UInt32ToBigEndian(h2, bs, ip + 4);
		UInt32ToBigEndian(h3, bs, ip + 8);
		UInt32ToBigEndian(h4, bs, ip + 12);
		UInt32ToBigEndian(h5, bs, ip + 16);
		Reset();
		return 20;
	}

	public void Reset()
	{
		byteCount = 0L;
		wordBufferOffset = 0;
		Array.Clear(wordBuffer, 0, wordBuffer.Length);
		// Standard SHA-1 initial chaining values.
		h1 = 1732584193u;
		h2 = 4023233417u;
		h3 = 2562383102u;
		h4 = 271733878u;
		h5 = 3285377520u;
		wordOffset = 0;
		Array.Clear(words, 0, words.Length);
	}

	/// <summary>
	/// Chooses bits of u1 where u is set and bits of u2 elsewhere.
	/// </summary>
	private static uint Ch(uint u, uint u1, uint u2)
	{
		return (u & u1) | (~u & u2);
	}

	private static uint Parity(uint u, uint u1, uint u2)
	{
		return u ^ u1 ^ u2;
	}

	/// <summary>
	/// Majority function: a bit is set when at least two of the inputs have it set.
	/// </summary>
	private static uint Maj(uint u, uint u1, uint u2)
	{
		return (u & u1) | (u & u2) | (u1 & u2);
	}

	private void ProcessBlock()
	{
		// Each new word is the XOR of four earlier words, rotated left by one.
		for (int i = 16; i < 80; i++)
		{
			uint num = words[i - 3] ^ words[i - 8] ^ words[i - 14] ^ words[i - 16];
			words[i] = (num << 1) | (num >> 31);
		}
		uint num2 = h1;
		uint num3 = h2;
		uint num4 = h3;
		uint num5 = h4;
		uint num6 = h5;
		int num7 = 0;
		// Each iteration runs five steps with the roles of the five variables rotated in the code,
		// so four iterations cover the 20 steps of a stage.
		for (int j = 0; j < 4; j++)
		{
			num6 += ((num2 << 5) | (num2 >> 27)) + Ch(num3, num4, num5) + words[num7++] + 1518500249u;
			num3 = (num3 << 30) | (num3 >> 2);
			num5 += ((num6 << 5) | (num6 >> 27)) + Ch(num2, num3, num4) + words[num7++] + 1518500249u;
			num2 = (num2 << 30) | (num2 >> 2);
			num4 += ((num5 << 5) | (num5 >> 27)) + Ch(num6, num2, num3) + words[num7++] + 1518500249u;
			num6 = (num6 << 30) | (num6 >> 2);
			num3 += ((num4 << 5) | (num4 >> 27)) + Ch(num5, num6, num2) + words[num7++] + 1518500249u;
			num5 = (num5 << 30) | (num5 >> 2);
			num2 += ((num3 << 5) | (num3 >> 27)) + Ch(num4, num5, num6) + words[num7++] + 1518500249u;
			num4 = (num4 << 30) | (num4 >> 2);
		}
		for (int k = 0; k < 4; k++)
		{
			num6 += ((num2 << 5) | (num2 >> 27)) + Parity(num3, num4, num5) + words[num7++] + 1859775393u;
			num3 = (num3 << 30) | (num3 >> 2);
			num5 += ((num6 << 5) | (num6 >> 27)) + Parity(num2, num3, num4) + words[num7++] + 1859775393u;
			num2 = (num2 << 30) | (num2 >> 2);
			num4 += ((num5 << 5) | (num5 >> 27)) + Parity(num6, num2, num3) + words[num7++] + 1859775393u;
			num6 = (num6 << 30) | (num6 >> 2);
			num3 += ((num4 << 5) | (num4 >> 27)) + Parity(num5, num6, num2) + words[num7++] + 1859775393u;
			num5 = (num5 << 30) | (num5 >> 2);
			num2 += ((num3 << 5) | (num3 >> 27)) + Parity(num4, num5, num6) + words[num7++] + 1859775393u;
			num4 = (num4 << 30) | (num4 >> 2);
		}
		for (int l = 0; l < 4; l++)
		{
			num6 += ((num2 << 5) | (num2 >> 27)) + Maj(num3, num4, num5) + words[num7++] + 2400959708u;
			num3 = (num3 << 30) | (num3 >> 2);
			num5 += ((num6 << 5) | (num6 >> 27)) + Maj(num2, num3, num4) + words[num7++] + 2400959708u;
			num2 = (num2 << 30) | (num2 >> 2);
			num4 += ((num5 << 5) | (num5 >> 27)) + Maj(num6, num2, num3) + words[num7++] + 2400959708u;
			num6 = (num6 << 30) | (num6 >> 2);
			num3 += ((num4 << 5) | (num4 >> 27)) + Maj(num5, num6, num2) + words[num7++] + 2400959708u;
			num5 = (num5 << 30) | (num5 >> 2);
			num2 += ((num3 << 5) | (num3 >> 27)) + Maj(num4, num5, num6) + words[num7++] + 2400959708u;
			num4 = (num4 << 30) | (num4 >> 2);
		}
		for (int m = 0; m < 4; m++)
		{
			num6 += ((num2 << 5) | (num2 >> 27)) + Parity(num3, num4, num5) + words[num7++] + 3395469782u;
			num3 = (num3 << 30) | (num3 >> 2);
			num5 += ((num6 << 5) | (num6 >> 27)) + Parity(num2, num3, num4) + words[num7++] + 3395469782u;
			num2 = (num2 << 30) | (num2 >> 2);
			num4 += ((num5 << 5) | (num5 >> 27)) + Parity(num6, num2, num3) + words[num7++] + 3395469782u;
			num6 = (num6 << 30) | (num6 >> 2);
			num3 += ((num4 << 5) | (num4 >> 27)) + Parity(num5, num6, num2) + words[num7++] + 3395469782u;
			num5 = (num5 << 30) | (num5 >> 2);
			num2 += ((num3 << 5) | (num3 >> 27)) + Parity(num4, num5, num6) + words[num7++] + 3395469782u;
			num4 = (num4 << 30) | (num4 >> 2);
		}
		h1 += num2;
		h2 += num3;
		h3 += num4;
		h4 += num5;
		h5 += num6;
		// Only entries 0–15 are cleared, because 16–79 are always recomputed before use.
		wordOffset = 0;
		Array.Clear(words, 0, 16);
	}

	private static void UInt32ToBigEndian(uint u, byte[] array, int i)
	{
		array[i] = (byte)(u >> 24);
		array[i + 1] = (byte)(u >> 16);
		array[i + 2] = (byte)(u >> 8);
		array[i + 3] = (byte)u;
	}

	private static uint BigEndianToUInt32(byte[] array, int i)
	{
		return ((uint)array[i] << 24) | ((uint)array[i + 1] << 16) | ((uint)array[i + 2] << 8) | array[i + 3];
	}

	public Sha1Digest Copy()
	{
		return new Sha1Digest(this);
	}

	public void Restore(Sha1Digest other)
	{
		CopyState(other);
	}
}
