/*
 * Compresses one 64-byte block into 32 bytes. Callers fill the buffer through WriteByte or
 * WriteBytes until exactly 64 bytes are held. FinalizeBlock then runs ProcessBlock on the buffer
 * and clears it for the next block. ProcessBlock splits the block into four 16-byte lanes and
 * passes them through bity with successive bitw entries, in five rounds separated by Shuffle. It
 * then combines each lane with the original input and keeps half of each lane.
 */
using System;

internal sealed class BlockDigest : BlockCipherBase3
{
	/// <summary>
	/// Holds the pending block; bufferOffset counts how many of its 64 bytes are filled.
	/// </summary>
	private readonly byte[] buffer;

	private int bufferOffset;

	public BlockDigest()
	{
		buffer = new byte[64];
		bufferOffset = 0;
	}

	public override string AlgorithmName()
	{
		return StringTable.xjd(-301818882);
	}

	public override int BlockSize()
	{
		return 64;
	}

	/// <summary>
	/// append a single byte to the block buffer
	/// </summary>
	/// <param name="inp">the input byte to be entered.</param>
	public override void WriteByte(byte inp)
	{
		// Offsets 0 through 63 are writable; a 65th byte throws instead of growing the buffer.
		if (bufferOffset > 63)
		{
			throw new ArgumentException(StringTable.xjd(-301818899));
		}
		buffer[bufferOffset++] = inp;
	}

	/// <summary>
	/// append a block of bytes to the block buffer
	/// </summary>
	/// <param name="inp">the byte array containing the data.</param>
	/// <param name="inpOff">the offset into the byte array where the data starts.</param>
	/// <param name="len">the length of the data.</param>
	public override void WriteBytes(byte[] inp, int inpOff, int len)
	{
		// The check is written as offset > 64 - len: offset 60 with len 5 gives 60 > 59 and
		// throws, while len 4 fits exactly.
		if (bufferOffset > 64 - len)
		{
			throw new ArgumentException(StringTable.xjd(-301818899));
		}
		Array.Copy(inp, inpOff, buffer, bufferOffset, len);
		bufferOffset += len;
	}

	/// <summary>
	/// process the filled block.
	/// </summary>
	/// <param name="digest">the array the result is to be copied into.</param>
	/// <param name="digOff">the offset into the result array where the result is to start.</param>
	/// <returns>the number of bytes written into digest.</returns>
	public override int FinalizeBlock(byte[] digest, int digOff)
	{
		// A partial block is rejected rather than padded, so callers must supply exactly 64 bytes.
		if (bufferOffset != 64)
		{
			throw new ArgumentException(StringTable.xjd(-301819074));
		}

		// ProcessBlock writes 32 bytes starting at digOff, so at least that many must remain in
		// digest.
		if (digest.Length - digOff < 32)
		{
			throw new ArgumentException(StringTable.xjd(-301818969));
		}

		int result = ProcessBlock(buffer, digest, digOff);
		// Clearing here lets the same instance take the next block without a separate Reset call.
		Reset();
		return result;
	}

	/// <summary>
	/// reset the block buffer to its initial state.
	/// </summary>
	public override void Reset()
	{
		bufferOffset = 0;
		// Zeroing as well as rewinding leaves no bytes of the previous block in the buffer.
		Array.Clear(buffer, 0, 64);
	}

	private static int ProcessBlock(byte[] input, byte[] output, int outputOffset)
	{
		byte[][] array = new byte[4][]
		{
			new byte[16],
			new byte[16],
			new byte[16],
			new byte[16]
		};
		byte[][] array2 = new byte[4][]
		{
			new byte[16],
			new byte[16],
			new byte[16],
			new byte[16]
		};
		// Lane n takes input bytes 16n to 16n+15.
		Array.Copy(input, 0, array[0], 0, 16);
		Array.Copy(input, 16, array[1], 0, 16);
		Array.Copy(input, 32, array[2], 0, 16);
		Array.Copy(input, 48, array[3], 0, 16);
		// Each round applies two bity passes per lane with consecutive bitw entries, so round r
		// uses entries 8r to 8r+7, 40 in all, and then calls Shuffle.
		array[0] = bity(array[0], bitw[0]);
		array[1] = bity(array[1], bitw[1]);
		array[2] = bity(array[2], bitw[2]);
		array[3] = bity(array[3], bitw[3]);
		array[0] = bity(array[0], bitw[4]);
		array[1] = bity(array[1], bitw[5]);
		array[2] = bity(array[2], bitw[6]);
		array[3] = bity(array[3], bitw[7]);
		// Shuffle writes into array2, and the next pass reads from array2, so the pre-shuffle
		// contents of array are simply overwritten.
		Shuffle(array, array2);
		array[0] = bity(array2[0], bitw[8]);
		array[1] = bity(array2[1], bitw[9]);
		array[2] = bity(array2[2], bitw[10]);
		array[3] = bity(array2[3], bitw[11]);
		array[0] = bity(array[0], bitw[12]);
		array[1] = bity(array[1], bitw[13]);
		array[2] = bity(array[2], bitw[14]);
		array[3] = bity(array[3], bitw[15]);
		Shuffle(array, array2);
		array[0] = bity(array2[0], bitw[16]);
		array[1] = bity(array2[1], bitw[17]);
		array[2] = bity(array2[2], bitw[18]);
		array[3] = bity(array2[3], bitw[19]);
		array[0] = bity(array[0], bitw[20]);
		array[1] = bity(array[1], bitw[21]);
		array[2] = bity(array[2], bitw[22]);
		array[3] = bity(array[3], bitw[23]);
		Shuffle(array, array2);
		array[0] = bity(array2[0], bitw[24]);
		array[1] = bity(array2[1], bitw[25]);
		array[2] = bity(array2[2], bitw[26]);
		array[3] = bity(array2[3], bitw[27]);
		array[0] = bity(array[0], bitw[28]);
		array[1] = bity(array[1], bitw[29]);
		array[2] = bity(array[2], bitw[30]);
		array[3] = bity(array[3], bitw[31]);
		Shuffle(array, array2);
		array[0] = bity(array2[0], bitw[32]);
		array[1] = bity(array2[1], bitw[33]);
		array[2] = bity(array2[2], bitw[34]);
		array[3] = bity(array2[3], bitw[35]);
		array[0] = bity(array[0], bitw[36]);
		array[1] = bity(array[1], bitw[37]);
		array[2] = bity(array[2], bitw[38]);
		array[3] = bity(array[3], bitw[39]);
		Shuffle(array, array2);
		// Each shuffled lane is passed to BlockCrypto.bxfo together with the matching 16 input
		// bytes, and the output is then read from array.
		BlockCrypto.bxfo(16, array2[0], 0, input, 0, array[0], 0);
		BlockCrypto.bxfo(16, array2[1], 0, input, 16, array[1], 0);
		BlockCrypto.bxfo(16, array2[2], 0, input, 32, array[2], 0);
		BlockCrypto.bxfo(16, array2[3], 0, input, 48, array[3], 0);
		// Only 32 of the 64 bytes are kept: the upper halves of lanes 0 and 1 and the lower halves
		// of lanes 2 and 3.
		Array.Copy(array[0], 8, output, outputOffset, 8);
		Array.Copy(array[1], 8, output, outputOffset + 8, 8);
		Array.Copy(array[2], 0, output, outputOffset + 16, 8);
		Array.Copy(array[3], 0, output, outputOffset + 24, 8);
		return bitv;
	}

	/// <summary>
	/// Regroups the lanes by 4-byte column. Target lanes 0 to 3 gather bytes 12–15, 0–3, 4–7 and
	/// 8–11 from every source lane, in source order 0,2,1,3 for targets 0 and 3 and 2,0,3,1 for
	/// targets 1 and 2. Source and target must be distinct, since no source word is saved before
	/// target words are written.
	/// </summary>
	private static void Shuffle(byte[][] source, byte[][] target)
	{
		Array.Copy(source[0], 12, target[0], 0, 4);
		Array.Copy(source[2], 12, target[0], 4, 4);
		Array.Copy(source[1], 12, target[0], 8, 4);
		Array.Copy(source[3], 12, target[0], 12, 4);
		Array.Copy(source[2], 0, target[1], 0, 4);
		Array.Copy(source[0], 0, target[1], 4, 4);
		Array.Copy(source[3], 0, target[1], 8, 4);
		Array.Copy(source[1], 0, target[1], 12, 4);
		Array.Copy(source[2], 4, target[2], 0, 4);
		Array.Copy(source[0], 4, target[2], 4, 4);
		Array.Copy(source[3], 4, target[2], 8, 4);
		Array.Copy(source[1], 4, target[2], 12, 4);
		Array.Copy(source[0], 8, target[3], 0, 4);
		Array.Copy(source[2], 8, target[3], 4, 4);
		Array.Copy(source[1], 8, target[3], 8, 4);
		Array.Copy(source[3], 8, target[3], 12, 4);
	}
}
