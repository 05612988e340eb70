/*
 * Implements the MD4 message digest over 32-bit little-endian words. ProcessBlock buffers sixteen
 * words and calls ProcessFinal, the compression step, when the buffer fills. ProcessLength places
 * the 64-bit message bit length into words 14 and 15. ReadBytes calls the base Pad and writes the
 * four chaining words as a 16-byte little-endian result. It then resets with Flush so the same
 * object can start again. Snapshot and Restore copy the whole state through CopyState, including a
 * partly filled buffer.
 */
using System;

internal sealed class Md4Digest : BlockHashBase2
{
	public Md4Digest()
	{
		// Flush loads the initial chaining values and zeroes the buffer, so a new digest is ready
		// for input.
		this.Flush();
	}

	public Md4Digest(Md4Digest other) : base(other)
	{
		this.CopyState(other);
	}

	private void CopyState(Md4Digest other)
	{
		// Base-class state is copied first, then the four chaining words, the partial word buffer
		// and its fill count.
		this.CopyStateFrom(other);
		this.stateA = other.stateA;
		this.stateB = other.stateB;
		this.stateC = other.stateC;
		this.stateD = other.stateD;
		Array.Copy(other.buffer, 0, this.buffer, 0, other.buffer.Length);
		this.bufferOffset = other.bufferOffset;
	}

	public override string ReadText()
	{
		return StringTable.GetString(-301764672);
	}

	/// <summary>
	/// Digest length in bytes: four 32-bit chaining words.
	/// </summary>
	public override int Position()
	{
		return 16;
	}

	internal override void ProcessBlock(byte[] input, int offset)
	{
		// Each call consumes exactly four bytes at offset as one little-endian word. After the
		// 16th word the block is compressed and bufferOffset returns to 0.
		this.buffer[this.bufferOffset++] = (int)ByteConverter2.ReadUInt32LE(input, offset);
		if (this.bufferOffset == 16)
		{
			this.ProcessFinal();
		}
	}

	internal override void ProcessLength(long bitLength)
	{
		// Words 14 and 15 are reserved for the length. If 15 words are already buffered, the
		// current block is compressed first so the length goes into a fresh zeroed block. With
		// bufferOffset 14, words 0 to 13 stay in place.
		if (this.bufferOffset > 14)
		{
			this.ProcessFinal();
		}
		// The low 32 bits go to word 14 and the high 32 bits to word 15. The cast to ulong makes
		// the shift unsigned, so the sign bit cannot spread.
		this.buffer[14] = (int)(bitLength & 0xFFFFFFFFL);
		this.buffer[15] = (int)((ulong)bitLength >> 32);
	}

	public override int ReadBytes(byte[] output, int offset)
	{
		// Pad completes the message, after which the chaining words hold the final digest. The
		// output must have 16 bytes free from offset.
		this.Pad();
		ByteConverter2.WriteUInt32LE((uint)this.stateA, output, offset);
		ByteConverter2.WriteUInt32LE((uint)this.stateB, output, offset + 4);
		ByteConverter2.WriteUInt32LE((uint)this.stateC, output, offset + 8);
		ByteConverter2.WriteUInt32LE((uint)this.stateD, output, offset + 12);
		// Resets after writing, so the digest of one message can be read only once.
		this.Flush();
		return 16;
	}

	public override void Flush()
	{
		base.Flush();
		this.stateA = 1732584193;
		this.stateB = -271733879;
		this.stateC = -1732584194;
		this.stateD = 271733878;
		this.bufferOffset = 0;
		for (int i = 0; i != this.buffer.Length; i++)
		{
			this.buffer[i] = 0;
		}
	}

	/// <summary>
	/// Round 1 selection: takes y's bit where x's bit is set and z's bit where it is clear.
	/// </summary>
	private int F(int x, int y, int z)
	{
		return (x & y) | (~x & z);
	}

	/// <summary>
	/// Round 2 majority: each result bit is the value held by at least two of x, y and z.
	/// </summary>
	private int G(int x, int y, int z)
	{
		return (x & y) | (x & z) | (y & z);
	}

	/// <summary>
	/// Round 3 parity of the three inputs.
	/// </summary>
	private int H(int x, int y, int z)
	{
		return x ^ y ^ z;
	}

	internal override void ProcessFinal()
	{
		// Works on local copies so that the chaining values change only by the additions after all
		// 48 steps.
		int a = this.stateA;
		int b = this.stateB;
		int c = this.stateC;
		int d = this.stateD;
		// Round 1 has sixteen steps over words 0 to 15 in order. The roles of a, d, c and b rotate
		// each step, with shifts 3, 7, 11 and 19.
		a = BitOperations.RotateLeft(a + this.F(b, c, d) + this.buffer[0], 3);
		d = BitOperations.RotateLeft(d + this.F(a, b, c) + this.buffer[1], 7);
		c = BitOperations.RotateLeft(c + this.F(d, a, b) + this.buffer[2], 11);
		b = BitOperations.RotateLeft(b + this.F(c, d, a) + this.buffer[3], 19);
		a = BitOperations.RotateLeft(a + this.F(b, c, d) + this.buffer[4], 3);
		d = BitOperations.RotateLeft(d + this.F(a, b, c) + this.buffer[5], 7);
		c = BitOperations.RotateLeft(c + this.F(d, a, b) + this.buffer[6], 11);
		b = BitOperations.RotateLeft(b + this.F(c, d, a) + this.buffer[7], 19);
		a = BitOperations.RotateLeft(a + this.F(b, c, d) + this.buffer[8], 3);
		d = BitOperations.RotateLeft(d + this.F(a, b, c) + this.buffer[9], 7);
		c = BitOperations.RotateLeft(c + this.F(d, a, b) + this.buffer[10], 11);
		b = BitOperations.RotateLeft(b + this.F(c, d, a) + this.buffer[11], 19);
		a = BitOperations.RotateLeft(a + this.F(b, c, d) + this.buffer[12], 3);
		d = BitOperations.RotateLeft(d + this.F(a, b, c) + this.buffer[13], 7);
		c = BitOperations.RotateLeft(c + this.F(d, a, b) + this.buffer[14], 11);
		b = BitOperations.RotateLeft(b + this.F(c, d, a) + this.buffer[15], 19);
		// Round 2 takes words column-wise (0, 4, 8, 12, then 1, 5, 9, 13 and so on). Each step
		// adds the same constant and rotates by 3, 5, 9 or 13.
		a = BitOperations.RotateLeft(a + this.G(b, c, d) + this.buffer[0] + 1518500249, 3);
		d = BitOperations.RotateLeft(d + this.G(a, b, c) + this.buffer[4] + 1518500249, 5);
		c = BitOperations.RotateLeft(c + this.G(d, a, b) + this.buffer[8] + 1518500249, 9);
		b = BitOperations.RotateLeft(b + this.G(c, d, a) + this.buffer[12] + 1518500249, 13);
		a = BitOperations.RotateLeft(a + this.G(b, c, d) + this.buffer[1] + 1518500249, 3);
		d = BitOperations.RotateLeft(d + this.G(a, b, c) + this.buffer[5] + 1518500249, 5);
		c = BitOperations.RotateLeft(c + this.G(d, a, b) + this.buffer[9] + 1518500249, 9);
		b = BitOperations.RotateLeft(b + this.G(c, d, a) + this.buffer[13] + 1518500249, 13);
		a = BitOperations.RotateLeft(a + this.G(b, c, d) + this.buffer[2] + 1518500249, 3);
		d = BitOperations.RotateLeft(d + this.G(a, b, c) + this.buffer[6] + 1518500249, 5);
		c = BitOperations.RotateLeft(c + this.G(d, a, b) + this.buffer[10] + 1518500249, 9);
		b = BitOperations.RotateLeft(b + this.G(c, d, a) + this.buffer[14] + 1518500249, 13);
		a = BitOperations.RotateLeft(a + this.G(b, c, d) + this.buffer[3] + 1518500249, 3);
		d = BitOperations.RotateLeft(d + this.G(a, b, c) + this.buffer[7] + 1518500249, 5);
		c = BitOperations.RotateLeft(c + this.G(d, a, b) + this.buffer[11] + 1518500249, 9);
		b = BitOperations.RotateLeft(b + this.G(c, d, a) + this.buffer[15] + 1518500249, 13);
		// Round 3 takes words in the order 0, 8, 4, 12, 2, 10, 6, 14, 1, 9, 5, 13, 3, 11, 7, 15.
		// It uses a second constant and rotations 3, 9, 11 and 15.
		a = BitOperations.RotateLeft(a + this.H(b, c, d) + this.buffer[0] + 1859775393, 3);
		d = BitOperations.RotateLeft(d + this.H(a, b, c) + this.buffer[8] + 1859775393, 9);
		c = BitOperations.RotateLeft(c + this.H(d, a, b) + this.buffer[4] + 1859775393, 11);
		b = BitOperations.RotateLeft(b + this.H(c, d, a) + this.buffer[12] + 1859775393, 15);
		a = BitOperations.RotateLeft(a + this.H(b, c, d) + this.buffer[2] + 1859775393, 3);
		d = BitOperations.RotateLeft(d + this.H(a, b, c) + this.buffer[10] + 1859775393, 9);
		c = BitOperations.RotateLeft(c + this.H(d, a, b) + this.buffer[6] + 1859775393, 11);
		b = BitOperations.RotateLeft(b + this.H(c, d, a) + this.buffer[14] + 1859775393, 15);
		a = BitOperations.RotateLeft(a + this.H(b, c, d) + this.buffer[1] + 1859775393, 3);
		d = BitOperations.RotateLeft(d + this.H(a, b, c) + this.buffer[9] + 1859775393, 9);
		c = BitOperations.RotateLeft(c + this.H(d, a, b) + this.buffer[5] + 1859775393, 11);
		b = BitOperations.RotateLeft(b + this.H(c, d, a) + this.buffer[13] + 1859775393, 15);
		a = BitOperations.RotateLeft(a + this.H(b, c, d) + this.buffer[3] + 1859775393, 3);
		d = BitOperations.RotateLeft(d + this.H(a, b, c) + this.buffer[11] + 1859775393, 9);
		c = BitOperations.RotateLeft(c + this.H(d, a, b) + this.buffer[7] + 1859775393, 11);
		b = BitOperations.RotateLeft(b + this.H(c, d, a) + this.buffer[15] + 1859775393, 15);
		// These sums rely on 32-bit wraparound, so this code must not run in a checked arithmetic
		// context.
		this.stateA += a;
		this.stateB += b;
		this.stateC += c;
		this.stateD += d;
		// The buffer is zeroed so that the next block starts with zeros in every word not yet
		// written.
		this.bufferOffset = 0;
		for (int i = 0; i != this.buffer.Length; i++)
		{
			this.buffer[i] = 0;
		}
	}

	public override CounterModeCipher Snapshot()
	{
		return new Md4Digest(this);
	}

	public override void Restore(CounterModeCipher state)
	{
		// The cast throws InvalidCastException if state is not an Md4Digest.
		Md4Digest other = (Md4Digest)state;
		this.CopyState(other);
	}

	private int stateA;

	private int stateB;

	private int stateC;

	private int stateD;

	private int bufferOffset;

	/// <summary>
	/// Sixteen 32-bit words, which is one 64-byte block.
	/// </summary>
	private int[] buffer = new int[16];
}
