/*
 * Collects exactly 32 bytes, then on Finish runs them through a fixed transform that writes 32
 * bytes to the caller's array. Update calls append to one fixed buffer, Finish requires that
 * buffer to be full before calling Transform, and Reset empties it so the instance can be reused.
 * Transform splits the input into two 16-byte halves and passes each through BlockCipherBase3.bity
 * with successive bitw entries, 20 steps in all. After every pair of steps per half it reshuffles
 * the halves with Interleave, then joins the final halves with the untouched input through
 * BlockCrypto.bxfo.
 */
using System;

internal sealed class BlockBuffer : BlockCipherBase3
{
	/// <summary>
	/// Fixed 32-byte store; position counts the bytes written so far, and the overflow checks keep
	/// it at 32 or below.
	/// </summary>
	private byte[] buffer;

	private int position;

	public BlockBuffer()
	{
		buffer = new byte[32];
		position = 0;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override string AlgorithmName()
	{
		return "Tiger192";
	}

	public override int HashSize()
	{
		return 32;
	}

	public override void Update(byte input)
	{
		if (position > 31)
		{
			throw new ArgumentException("byte[] overflow");
		}
		buffer[position++] = input;
	}

	public override void Update(byte[] input, int offset, int length)
	{
		// Written as position > 32 - length so that a write ending past byte 32 is rejected before
		// anything is copied; e.g. position 20 and length 13 fail because 20 > 19.
		if (position > 32 - length)
		{
			throw new ArgumentException("byte[] overflow");
		}
		Array.Copy(input, offset, buffer, position, length);
		position += length;
	}

	public override int Finish(byte[] output, int offset)
	{
		// Only a completely filled buffer is accepted, so 31 written bytes still throw here.
		if (position != 32)
		{
			throw new ArgumentException("TigerHash not initialized");
		}
		if (output.Length - offset < 32)
		{
			throw new ArgumentException("Output buffer too short");
		}
		int result = Transform(buffer, output, offset);
		// Resetting after the transform means the next use starts empty and the buffer keeps no
		// copy of the processed input.
		Reset();
		return result;
	}

	public override void Reset()
	{
		position = 0;
		Array.Clear(buffer, 0, 32);
	}

	private static int Transform(byte[] input, byte[] output, int offset)
	{
		byte[][] state = new byte[2][]
		{
			new byte[16],
			new byte[16]
		};
		byte[][] mixed = new byte[2][]
		{
			new byte[16],
			new byte[16]
		};
		// The buffer is copied into the halves rather than changed in place, so input still holds
		// the original bytes when bxfo reads it at the end.
		Array.Copy(input, 0, state[0], 0, 16);
		Array.Copy(input, 16, state[1], 0, 16);
		state[0] = BlockCipherBase3.bity(state[0], bitw[0]);
		state[1] = BlockCipherBase3.bity(state[1], bitw[1]);
		state[0] = BlockCipherBase3.bity(state[0], bitw[2]);
		state[1] = BlockCipherBase3.bity(state[1], bitw[3]);
		Interleave(state, mixed);
		state[0] = BlockCipherBase3.bity(mixed[0], bitw[4]);
		state[1] = BlockCipherBase3.bity(mixed[1], bitw[5]);
		state[0] = BlockCipherBase3.bity(state[0], bitw[6]);
		state[1] = BlockCipherBase3.bity(state[1], bitw[7]);
		Interleave(state, mixed);
		state[0] = BlockCipherBase3.bity(mixed[0], bitw[8]);
		state[1] = BlockCipherBase3.bity(mixed[1], bitw[9]);
		state[0] = BlockCipherBase3.bity(state[0], bitw[10]);
		state[1] = BlockCipherBase3.bity(state[1], bitw[11]);
		Interleave(state, mixed);
		state[0] = BlockCipherBase3.bity(mixed[0], bitw[12]);
		state[1] = BlockCipherBase3.bity(mixed[1], bitw[13]);
		state[0] = BlockCipherBase3.bity(state[0], bitw[14]);
		state[1] = BlockCipherBase3.bity(state[1], bitw[15]);
		Interleave(state, mixed);
		state[0] = BlockCipherBase3.bity(mixed[0], bitw[16]);
		state[1] = BlockCipherBase3.bity(mixed[1], bitw[17]);
		state[0] = BlockCipherBase3.bity(state[0], bitw[18]);
		state[1] = BlockCipherBase3.bity(state[1], bitw[19]);
		Interleave(state, mixed);
		// Output bytes 0..15 come from mixed[0] with input bytes 0..15, and bytes 16..31 from
		// mixed[1] with input bytes 16..31.
		BlockCrypto.bxfo(16, mixed[0], 0, input, 0, output, offset);
		BlockCrypto.bxfo(16, mixed[1], 0, input, 16, output, offset + 16);
		return BlockCipherBase3.bitv;
	}

	/// <summary>
	/// Alternates 4-byte words from both halves: target[0] gets words 0,1 of each half (s0w0, s1w0,
	/// s0w1, s1w1) and target[1] gets words 2,3 the same way.
	/// </summary>
	private static void Interleave(byte[][] source, byte[][] target)
	{
		Array.Copy(source[0], 0, target[0], 0, 4);
		Array.Copy(source[1], 0, target[0], 4, 4);
		Array.Copy(source[0], 4, target[0], 8, 4);
		Array.Copy(source[1], 4, target[0], 12, 4);
		Array.Copy(source[0], 8, target[1], 0, 4);
		Array.Copy(source[1], 8, target[1], 4, 4);
		Array.Copy(source[0], 12, target[1], 8, 4);
		Array.Copy(source[1], 12, target[1], 12, 4);
	}
}
