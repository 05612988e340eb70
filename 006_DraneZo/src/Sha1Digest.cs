/*
 * Computes a SHA-1 digest of a whole byte array through ApplyFilter. ApplyFilter hands the input
 * to Update, which cuts it into 64-byte blocks for ProcessBlock and keeps any leftover tail in
 * blockBuffer. Finish then pads that tail in ProcessFinalBlock, compresses the last one or two
 * blocks, and writes the five state words out as 20 big-endian bytes. state, byteCount,
 * blockBuffer and blockOffset carry the running hash between these calls. Reset must therefore run
 * before a new message, and ApplyFilter calls it after each digest.
 */
using System;

internal sealed class Sha1Digest : BuilderBase, ICodecFilter
{
	/// <summary>
	/// Five 32-bit chaining words of the running hash. Reset loads the start values, and each
	/// ProcessBlock adds its round result into them.
	/// </summary>
	private uint[] state = new uint[5];

	/// <summary>
	/// Number of bytes already compressed, raised by 64 in each ProcessBlock. ProcessFinalBlock
	/// adds the waiting tail to it to get the message length.
	/// </summary>
	private ulong byteCount;

	/// <summary>
	/// Holds input too short to fill a block until more arrives or Finish pads it.
	/// </summary>
	private byte[] blockBuffer = new byte[64];

	/// <summary>
	/// Count of bytes waiting in blockBuffer. Update appends after this position and
	/// ProcessFinalBlock pads from it.
	/// </summary>
	private int blockOffset;

	/// <summary>
	/// Message schedule of 80 words, reused for every block, so each ProcessBlock overwrites all 80
	/// entries.
	/// </summary>
	private uint[] words = new uint[80];

	/// <summary>
	/// Last digest returned by ApplyFilter; it stays set after Reset.
	/// </summary>
	private byte[] hash;

	internal Sha1Digest()
	{
		// The value stored here is replaced by Reset on the next line, which sets byteCount to
		// zero.
		byteCount = HookRegistry.GetInstance().GetVersion();
		Reset();
	}

	/// <summary>
	/// Hashes the whole buffer as one message and returns a new 20-byte array. An empty array still
	/// yields a digest, because Finish pads even zero bytes into a full block.
	/// </summary>
	public byte[] ApplyFilter(byte[] buffer)
	{
		if (buffer == null)
		{
			throw new ArgumentNullException("buffer");
		}
		Update(buffer, 0, buffer.Length);
		hash = Finish();
		// Restores the start state after the digest, so the next call begins a new message instead
		// of continuing this one.
		Reset();
		return hash;
	}

	/// <summary>
	/// Streams count bytes from input at offset in three steps: it tops up a partly filled
	/// blockBuffer, compresses whole blocks straight from input, then saves the remainder. Example
	/// with blockOffset 10 and count 60: 54 bytes fill the buffer and it is compressed, leaving
	/// count 6 at offset+54. No whole block remains, so those 6 bytes go to blockBuffer and
	/// blockOffset becomes 6.
	/// </summary>
	private void Update(byte[] input, int offset, int count)
	{
		int position;
		if (blockOffset != 0)
		{
			// The test is strict, so input that exactly fills the remaining room takes the path
			// below. A full buffer is therefore compressed at once, and blockOffset stays under
			// 64.
			if (count < 64 - blockOffset)
			{
				Buffer.BlockCopy(input, offset, blockBuffer, blockOffset, count);
				blockOffset += count;
				return;
			}
			position = 64 - blockOffset;
			Buffer.BlockCopy(input, offset, blockBuffer, blockOffset, position);
			ProcessBlock(blockBuffer, 0);
			blockOffset = 0;
			offset += position;
			count -= position;
		}
		position = 0;
		// The bound rounds count down to a multiple of 64. For count 150 that is 128, giving
		// blocks at offsets 0 and 64.
		while (position < count - count % 64)
		{
			ProcessBlock(input, offset + position);
			position += 64;
		}
		// For count 150 the remaining 22 bytes start at offset+128. When count is a multiple of
		// 64, nothing is saved and blockOffset remains 0.
		if (count % 64 != 0)
		{
			Buffer.BlockCopy(input, count - count % 64 + offset, blockBuffer, 0, count % 64);
			blockOffset = count % 64;
		}
	}

	/// <summary>
	/// Pads and compresses the buffered tail, then writes state[0..4] most significant byte first;
	/// 0x67452301 becomes 67 45 23 01 in digest[0..3].
	/// </summary>
	private byte[] Finish()
	{
		byte[] digest = new byte[20];
		ProcessFinalBlock(blockBuffer, 0, blockOffset);
		for (int i = 0; i < 5; i++)
		{
			for (int j = 0; j < 4; j++)
			{
				digest[i * 4 + j] = (byte)(state[i] >> 8 * (3 - j));
			}
		}
		return digest;
	}

	/// <summary>
	/// Restores the starting chaining values and clears the byte counter. blockOffset is taken from
	/// LicenseFilter.GetInstance().GetStatus(), and Update and ProcessFinalBlock treat whatever
	/// that returns as the number of bytes already waiting in blockBuffer.
	/// </summary>
	private void Reset()
	{
		byteCount = 0uL;
		blockOffset = LicenseFilter.GetInstance().GetStatus();
		// The five standard SHA-1 initial chaining values.
		state[0] = 1732584193u;
		state[1] = 4023233417u;
		state[2] = 2562383102u;
		state[3] = 271733878u;
		state[4] = 3285377520u;
	}

	/// <summary>
	/// Compresses one 64-byte block at offset into state. The 80 rounds are unrolled: each
	/// statement pair updates one variable and rotates another left by 30. The roles of s0..s4
	/// shift one place per round, so after 80 rounds they line up with state[0..4] again. All uint
	/// sums wrap modulo 2^32.
	/// </summary>
	private void ProcessBlock(byte[] input, int offset)
	{
		// The counter also grows for the padded final blocks. ProcessFinalBlock reads its length
		// before calling here, so the bit count it writes is unaffected.
		byteCount += 64uL;
		for (int i = 0; i < 16; i++)
		{
			// Loads 16 words big-endian: bytes 01 02 03 04 give 0x01020304.
			words[i] = (uint)(((input[offset + 4 * i] << 24) | (input[offset + 4 * i + 1] << 16) | (input[offset + 4 * i + 2] << 8) | input[offset + 4 * i + 3]) & -1);
		}
		for (int i = 16; i < 80; i++)
		{
			// Each later word is the XOR of words i-3, i-8, i-14 and i-16, rotated left by one
			// bit.
			words[i] = (uint)((((int)(words[i - 3] ^ words[i - 8] ^ words[i - 14] ^ words[i - 16]) << 1) | (int)((words[i - 3] ^ words[i - 8] ^ words[i - 14] ^ words[i - 16]) >> 31)) & -1);
		}
		uint s0 = state[0];
		uint s1 = state[1];
		uint s2 = state[2];
		uint s3 = state[3];
		uint s4 = state[4];
		// Rounds 0-19 use a bitwise choice: where s1 has a 1 bit, the bit comes from s2, otherwise
		// from s3. Each of the four 20-round groups has its own function and additive constant.
		s4 += ((s0 << 5) | (s0 >> 27)) + ((s2 ^ s3) & s1 ^ s3) + 1518500249 + words[0];
		s1 = ((s1 << 30) | (s1 >> 2));
		s3 += ((s4 << 5) | (s4 >> 27)) + ((s1 ^ s2) & s0 ^ s2) + 1518500249 + words[1];
		s0 = ((s0 << 30) | (s0 >> 2));
		s2 += ((s3 << 5) | (s3 >> 27)) + ((s0 ^ s1) & s4 ^ s1) + 1518500249 + words[2];
		s4 = ((s4 << 30) | (s4 >> 2));
		s1 += ((s2 << 5) | (s2 >> 27)) + ((s4 ^ s0) & s3 ^ s0) + 1518500249 + words[3];
		s3 = ((s3 << 30) | (s3 >> 2));
		s0 += ((s1 << 5) | (s1 >> 27)) + ((s3 ^ s4) & s2 ^ s4) + 1518500249 + words[4];
		s2 = ((s2 << 30) | (s2 >> 2));
		s4 += ((s0 << 5) | (s0 >> 27)) + ((s2 ^ s3) & s1 ^ s3) + 1518500249 + words[5];
		s1 = ((s1 << 30) | (s1 >> 2));
		s3 += ((s4 << 5) | (s4 >> 27)) + ((s1 ^ s2) & s0 ^ s2) + 1518500249 + words[6];
		s0 = ((s0 << 30) | (s0 >> 2));
		s2 += ((s3 << 5) | (s3 >> 27)) + ((s0 ^ s1) & s4 ^ s1) + 1518500249 + words[7];
		s4 = ((s4 << 30) | (s4 >> 2));
		s1 += ((s2 << 5) | (s2 >> 27)) + ((s4 ^ s0) & s3 ^ s0) + 1518500249 + words[8];
		s3 = ((s3 << 30) | (s3 >> 2));
		s0 += ((s1 << 5) | (s1 >> 27)) + ((s3 ^ s4) & s2 ^ s4) + 1518500249 + words[9];
		s2 = ((s2 << 30) | (s2 >> 2));
		s4 += ((s0 << 5) | (s0 >> 27)) + ((s2 ^ s3) & s1 ^ s3) + 1518500249 + words[10];
		s1 = ((s1 << 30) | (s1 >> 2));
		s3 += ((s4 << 5) | (s4 >> 27)) + ((s1 ^ s2) & s0 ^ s2) + 1518500249 + words[11];
		s0 = ((s0 << 30) | (s0 >> 2));
		s2 += ((s3 << 5) | (s3 >> 27)) + ((s0 ^ s1) & s4 ^ s1) + 1518500249 + words[12];
		s4 = ((s4 << 30) | (s4 >> 2));
		s1 += ((s2 << 5) | (s2 >> 27)) + ((s4 ^ s0) & s3 ^ s0) + 1518500249 + words[13];
		s3 = ((s3 << 30) | (s3 >> 2));
		s0 += ((s1 << 5) | (s1 >> 27)) + ((s3 ^ s4) & s2 ^ s4) + 1518500249 + words[14];
		s2 = ((s2 << 30) | (s2 >> 2));
		s4 += ((s0 << 5) | (s0 >> 27)) + ((s2 ^ s3) & s1 ^ s3) + 1518500249 + words[15];
		s1 = ((s1 << 30) | (s1 >> 2));
		s3 += ((s4 << 5) | (s4 >> 27)) + ((s1 ^ s2) & s0 ^ s2) + 1518500249 + words[16];
		s0 = ((s0 << 30) | (s0 >> 2));
		s2 += ((s3 << 5) | (s3 >> 27)) + ((s0 ^ s1) & s4 ^ s1) + 1518500249 + words[17];
		s4 = ((s4 << 30) | (s4 >> 2));
		s1 += ((s2 << 5) | (s2 >> 27)) + ((s4 ^ s0) & s3 ^ s0) + 1518500249 + words[18];
		s3 = ((s3 << 30) | (s3 >> 2));
		s0 += ((s1 << 5) | (s1 >> 27)) + ((s3 ^ s4) & s2 ^ s4) + 1518500249 + words[19];
		s2 = ((s2 << 30) | (s2 >> 2));
		// Rounds 20-39 use the XOR of the three other words.
		s4 += ((s0 << 5) | (s0 >> 27)) + (s1 ^ s2 ^ s3) + 1859775393 + words[20];
		s1 = ((s1 << 30) | (s1 >> 2));
		s3 += ((s4 << 5) | (s4 >> 27)) + (s0 ^ s1 ^ s2) + 1859775393 + words[21];
		s0 = ((s0 << 30) | (s0 >> 2));
		s2 += ((s3 << 5) | (s3 >> 27)) + (s4 ^ s0 ^ s1) + 1859775393 + words[22];
		s4 = ((s4 << 30) | (s4 >> 2));
		s1 += ((s2 << 5) | (s2 >> 27)) + (s3 ^ s4 ^ s0) + 1859775393 + words[23];
		s3 = ((s3 << 30) | (s3 >> 2));
		s0 += ((s1 << 5) | (s1 >> 27)) + (s2 ^ s3 ^ s4) + 1859775393 + words[24];
		s2 = ((s2 << 30) | (s2 >> 2));
		s4 += ((s0 << 5) | (s0 >> 27)) + (s1 ^ s2 ^ s3) + 1859775393 + words[25];
		s1 = ((s1 << 30) | (s1 >> 2));
		s3 += ((s4 << 5) | (s4 >> 27)) + (s0 ^ s1 ^ s2) + 1859775393 + words[26];
		s0 = ((s0 << 30) | (s0 >> 2));
		s2 += ((s3 << 5) | (s3 >> 27)) + (s4 ^ s0 ^ s1) + 1859775393 + words[27];
		s4 = ((s4 << 30) | (s4 >> 2));
		s1 += ((s2 << 5) | (s2 >> 27)) + (s3 ^ s4 ^ s0) + 1859775393 + words[28];
		s3 = ((s3 << 30) | (s3 >> 2));
		s0 += ((s1 << 5) | (s1 >> 27)) + (s2 ^ s3 ^ s4) + 1859775393 + words[29];
		s2 = ((s2 << 30) | (s2 >> 2));
		s4 += ((s0 << 5) | (s0 >> 27)) + (s1 ^ s2 ^ s3) + 1859775393 + words[30];
		s1 = ((s1 << 30) | (s1 >> 2));
		s3 += ((s4 << 5) | (s4 >> 27)) + (s0 ^ s1 ^ s2) + 1859775393 + words[31];
		s0 = ((s0 << 30) | (s0 >> 2));
		s2 += ((s3 << 5) | (s3 >> 27)) + (s4 ^ s0 ^ s1) + 1859775393 + words[32];
		s4 = ((s4 << 30) | (s4 >> 2));
		s1 += ((s2 << 5) | (s2 >> 27)) + (s3 ^ s4 ^ s0) + 1859775393 + words[33];
		s3 = ((s3 << 30) | (s3 >> 2));
		s0 += ((s1 << 5) | (s1 >> 27)) + (s2 ^ s3 ^ s4) + 1859775393 + words[34];
		s2 = ((s2 << 30) | (s2 >> 2));
		s4 += ((s0 << 5) | (s0 >> 27)) + (s1 ^ s2 ^ s3) + 1859775393 + words[35];
		s1 = ((s1 << 30) | (s1 >> 2));
		s3 += ((s4 << 5) | (s4 >> 27)) + (s0 ^ s1 ^ s2) + 1859775393 + words[36];
		s0 = ((s0 << 30) | (s0 >> 2));
		s2 += ((s3 << 5) | (s3 >> 27)) + (s4 ^ s0 ^ s1) + 1859775393 + words[37];
		s4 = ((s4 << 30) | (s4 >> 2));
		s1 += ((s2 << 5) | (s2 >> 27)) + (s3 ^ s4 ^ s0) + 1859775393 + words[38];
		s3 = ((s3 << 30) | (s3 >> 2));
		s0 += ((s1 << 5) | (s1 >> 27)) + (s2 ^ s3 ^ s4) + 1859775393 + words[39];
		s2 = ((s2 << 30) | (s2 >> 2));
		// Rounds 40-59 use a majority function: a bit is set where at least two of the three words
		// have it.
		s4 += ((s0 << 5) | (s0 >> 27)) + (s1 & s2 | s1 & s3 | s2 & s3) + 2400959708 + words[40];
		s1 = ((s1 << 30) | (s1 >> 2));
		s3 += ((s4 << 5) | (s4 >> 27)) + (s0 & s1 | s0 & s2 | s1 & s2) + 2400959708 + words[41];
		s0 = ((s0 << 30) | (s0 >> 2));
		s2 += ((s3 << 5) | (s3 >> 27)) + (s4 & s0 | s4 & s1 | s0 & s1) + 2400959708 + words[42];
		s4 = ((s4 << 30) | (s4 >> 2));
		s1 += ((s2 << 5) | (s2 >> 27)) + (s3 & s4 | s3 & s0 | s4 & s0) + 2400959708 + words[43];
		s3 = ((s3 << 30) | (s3 >> 2));
		s0 += ((s1 << 5) | (s1 >> 27)) + (s2 & s3 | s2 & s4 | s3 & s4) + 2400959708 + words[44];
		s2 = ((s2 << 30) | (s2 >> 2));
		s4 += ((s0 << 5) | (s0 >> 27)) + (s1 & s2 | s1 & s3 | s2 & s3) + 2400959708 + words[45];
		s1 = ((s1 << 30) | (s1 >> 2));
		s3 += ((s4 << 5) | (s4 >> 27)) + (s0 & s1 | s0 & s2 | s1 & s2) + 2400959708 + words[46];
		s0 = ((s0 << 30) | (s0 >> 2));
		s2 += ((s3 << 5) | (s3 >> 27)) + (s4 & s0 | s4 & s1 | s0 & s1) + 2400959708 + words[47];
		s4 = ((s4 << 30) | (s4 >> 2));
		s1 += ((s2 << 5) | (s2 >> 27)) + (s3 & s4 | s3 & s0 | s4 & s0) + 2400959708 + words[48];
		s3 = ((s3 << 30) | (s3 >> 2));
		s0 += ((s1 << 5) | (s1 >> 27)) + (s2 & s3 | s2 & s4 | s3 & s4) + 2400959708 + words[49];
		s2 = ((s2 << 30) | (s2 >> 2));
		s4 += ((s0 << 5) | (s0 >> 27)) + (s1 & s2 | s1 & s3 | s2 & s3) + 2400959708 + words[50];
		s1 = ((s1 << 30) | (s1 >> 2));
		s3 += ((s4 << 5) | (s4 >> 27)) + (s0 & s1 | s0 & s2 | s1 & s2) + 2400959708 + words[51];
		s0 = ((s0 << 30) | (s0 >> 2));
		s2 += ((s3 << 5) | (s3 >> 27)) + (s4 & s0 | s4 & s1 | s0 & s1) + 2400959708 + words[52];
		s4 = ((s4 << 30) | (s4 >> 2));
		s1 += ((s2 << 5) | (s2 >> 27)) + (s3 & s4 | s3 & s0 | s4 & s0) + 2400959708 + words[53];
		s3 = ((s3 << 30) | (s3 >> 2));
		s0 += ((s1 << 5) | (s1 >> 27)) + (s2 & s3 | s2 & s4 | s3 & s4) + 2400959708 + words[54];
		s2 = ((s2 << 30) | (s2 >> 2));
		s4 += ((s0 << 5) | (s0 >> 27)) + (s1 & s2 | s1 & s3 | s2 & s3) + 2400959708 + words[55];
		s1 = ((s1 << 30) | (s1 >> 2));
		s3 += ((s4 << 5) | (s4 >> 27)) + (s0 & s1 | s0 & s2 | s1 & s2) + 2400959708 + words[56];
		s0 = ((s0 << 30) | (s0 >> 2));
		s2 += ((s3 << 5) | (s3 >> 27)) + (s4 & s0 | s4 & s1 | s0 & s1) + 2400959708 + words[57];
		s4 = ((s4 << 30) | (s4 >> 2));
		s1 += ((s2 << 5) | (s2 >> 27)) + (s3 & s4 | s3 & s0 | s4 & s0) + 2400959708 + words[58];
		s3 = ((s3 << 30) | (s3 >> 2));
		s0 += ((s1 << 5) | (s1 >> 27)) + (s2 & s3 | s2 & s4 | s3 & s4) + 2400959708 + words[59];
		s2 = ((s2 << 30) | (s2 >> 2));
		// Rounds 60-79 use XOR again with the fourth group constant.
		s4 += ((s0 << 5) | (s0 >> 27)) + (s1 ^ s2 ^ s3) + 3395469782u + words[60];
		s1 = ((s1 << 30) | (s1 >> 2));
		s3 += ((s4 << 5) | (s4 >> 27)) + (s0 ^ s1 ^ s2) + 3395469782u + words[61];
		s0 = ((s0 << 30) | (s0 >> 2));
		s2 += ((s3 << 5) | (s3 >> 27)) + (s4 ^ s0 ^ s1) + 3395469782u + words[62];
		s4 = ((s4 << 30) | (s4 >> 2));
		s1 += ((s2 << 5) | (s2 >> 27)) + (s3 ^ s4 ^ s0) + 3395469782u + words[63];
		s3 = ((s3 << 30) | (s3 >> 2));
		s0 += ((s1 << 5) | (s1 >> 27)) + (s2 ^ s3 ^ s4) + 3395469782u + words[64];
		s2 = ((s2 << 30) | (s2 >> 2));
		s4 += ((s0 << 5) | (s0 >> 27)) + (s1 ^ s2 ^ s3) + 3395469782u + words[65];
		s1 = ((s1 << 30) | (s1 >> 2));
		s3 += ((s4 << 5) | (s4 >> 27)) + (s0 ^ s1 ^ s2) + 3395469782u + words[66];
		s0 = ((s0 << 30) | (s0 >> 2));
		s2 += ((s3 << 5) | (s3 >> 27)) + (s4 ^ s0 ^ s1) + 3395469782u + words[67];
		s4 = ((s4 << 30) | (s4 >> 2));
		s1 += ((s2 << 5) | (s2 >> 27)) + (s3 ^ s4 ^ s0) + 3395469782u + words[68];
		s3 = ((s3 << 30) | (s3 >> 2));
		s0 += ((s1 << 5) | (s1 >> 27)) + (s2 ^ s3 ^ s4) + 3395469782u + words[69];
		s2 = ((s2 << 30) | (s2 >> 2));
		s4 += ((s0 << 5) | (s0 >> 27)) + (s1 ^ s2 ^ s3) + 3395469782u + words[70];
		s1 = ((s1 << 30) | (s1 >> 2));
		s3 += ((s4 << 5) | (s4 >> 27)) + (s0 ^ s1 ^ s2) + 3395469782u + words[71];
		s0 = ((s0 << 30) | (s0 >> 2));
		s2 += ((s3 << 5) | (s3 >> 27)) + (s4 ^ s0 ^ s1) + 3395469782u + words[72];
		s4 = ((s4 << 30) | (s4 >> 2));
		s1 += ((s2 << 5) | (s2 >> 27)) + (s3 ^ s4 ^ s0) + 3395469782u + words[73];
		s3 = ((s3 << 30) | (s3 >> 2));
		s0 += ((s1 << 5) | (s1 >> 27)) + (s2 ^ s3 ^ s4) + 3395469782u + words[74];
		s2 = ((s2 << 30) | (s2 >> 2));
		s4 += ((s0 << 5) | (s0 >> 27)) + (s1 ^ s2 ^ s3) + 3395469782u + words[75];
		s1 = ((s1 << 30) | (s1 >> 2));
		s3 += ((s4 << 5) | (s4 >> 27)) + (s0 ^ s1 ^ s2) + 3395469782u + words[76];
		s0 = ((s0 << 30) | (s0 >> 2));
		s2 += ((s3 << 5) | (s3 >> 27)) + (s4 ^ s0 ^ s1) + 3395469782u + words[77];
		s4 = ((s4 << 30) | (s4 >> 2));
		s1 += ((s2 << 5) | (s2 >> 27)) + (s3 ^ s4 ^ s0) + 3395469782u + words[78];
		s3 = ((s3 << 30) | (s3 >> 2));
		s0 += ((s1 << 5) | (s1 >> 27)) + (s2 ^ s3 ^ s4) + 3395469782u + words[79];
		s2 = ((s2 << 30) | (s2 >> 2));
		// Adds the round result into the previous chaining values, so each block's output depends
		// on all earlier blocks.
		state[0] += s0;
		state[1] += s1;
		state[2] += s2;
		state[3] += s3;
		state[4] += s4;
	}

	/// <summary>
	/// Builds the padded tail from the count waiting bytes, a 0x80 byte, zeros up to 8 bytes short
	/// of a 64-byte boundary, and then the message length in bits.
	/// </summary>
	private void ProcessFinalBlock(byte[] input, int offset, int count)
	{
		ulong total = byteCount + (ulong)count;
		// total & 0x3F equals count mod 64 here, because byteCount grows from zero only in steps
		// of 64. Padding must be at least 1 to hold the 0x80 byte. Count 10 gives 46 and one
		// block, and count 55 gives 1 and one block. Count 56 gives 0, raised to 64, which makes a
		// 128-byte array of two blocks.
		int padding = (int)(56 - (int)(total & 0x3F));
		if (padding < 1)
		{
			padding += 64;
		}
		byte[] block = new byte[count + padding + 8];
		for (int i = 0; i < count; i++)
		{
			block[i] = input[i + offset];
		}
		// The single 1 bit that marks the end of the message.
		block[count] = 128;
		for (int j = count + 1; j < count + padding; j++)
		{
			block[j] = 0;
		}
		// Shifting by 3 multiplies the byte count by 8, so 10 bytes give 80 bits.
		ulong bitLength = total << 3;
		WriteBigEndianLength(bitLength, block, count + padding);
		ProcessBlock(block, 0);
		// The array is either 64 or 128 bytes; a second block is compressed only in the 128 case.
		if (count + padding + 8 == 128)
		{
			ProcessBlock(block, 64);
		}
	}

	/// <summary>
	/// Writes value as 8 bytes, most significant first, into output[offset..offset+7]; 80 becomes
	/// seven zero bytes followed by 0x50.
	/// </summary>
	internal void WriteBigEndianLength(ulong value, byte[] output, int offset)
	{
		output[offset++] = (byte)(value >> 56);
		output[offset++] = (byte)(value >> 48);
		output[offset++] = (byte)(value >> 40);
		output[offset++] = (byte)(value >> 32);
		output[offset++] = (byte)(value >> 24);
		output[offset++] = (byte)(value >> 16);
		output[offset++] = (byte)(value >> 8);
		output[offset] = (byte)value;
	}
}
