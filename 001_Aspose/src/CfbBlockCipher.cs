/*
 * Runs a block cipher over a two-block buffer that always holds back the last bytes. A full block
 * is processed only once more input arrives. FlushBuffered finishes the final block and a half
 * with a step that swaps and mixes the last two blocks, so total output length equals input
 * length. Callers push bytes through WriteBufferedByte or TransformBlocks and must end with
 * FlushBuffered, which resets the buffer even when it throws.
 */
using System;

internal sealed class CfbBlockCipher : BufferedBlockStream
{
	private readonly int blockSize;

	public CfbBlockCipher(BlockCipher2 cipher)
		: this(StreamWrapper5.Wrap(cipher))
	{
	}

	/// <summary>
	/// Accepts only BlockCipher5 or StreamWrapper5 instances; the buffer is sized at two blocks and
	/// starts empty.
	/// </summary>
	public CfbBlockCipher(ICipherState c)
	{
		if (!(c is BlockCipher5) && !(c is StreamWrapper5))
		{
			throw new ArgumentException("Block cipher in CBC mode must be on of SIC, GCTR or CTR mode");
		}
		alwg = c;
		blockSize = c.Count();
		alwd = new byte[blockSize * 2];
		alwe = 0;
	}

	public override int GetSourceLength()
	{
		return blockSize;
	}

	public override int GetOffsetPosition(int len)
	{
		return alwe + len;
	}

	public override int GetRemainingCapacity(int len)
	{
		return PositionMath.bpwk(alwe + len - 1, alwd.Length);
	}

	public override int WriteBufferedByte(byte input, byte[] output, int outOff)
	{
		int result = 0;
		// When the buffer is full, the front block is processed and the rear block moves forward,
		// so one block always stays buffered.
		if (alwe == alwd.Length)
		{
			ArgumentChecks.bmuy(output, outOff, blockSize, "output buffer too short");
			result = ((BlockCipher2)alwg).ProcessBlock(alwd, 0, output, outOff);
			Array.Copy(alwd, blockSize, alwd, 0, blockSize);
			alwe = blockSize;
		}
		alwd[alwe++] = input;
		return result;
	}

	public override int TransformBlocks(byte[] input, int inOff, int len, byte[] output, int outOff)
	{
		if (len < 1)
		{
			if (len < 0)
			{
				throw new ArgumentException("Can't have a negative input length!");
			}
			return 0;
		}
		int resultLength = 0;
		int space = alwd.Length - alwe;
		if (len > space)
		{
			int required = GetRemainingCapacity(len);
			ArgumentChecks.bmuy(output, outOff, required, "output buffer too short");
			Array.Copy(input, inOff, alwd, alwe, space);
			inOff += space;
			len -= space;
			// If output is the same array as input and acro returns true for these ranges, the
			// unread input is first copied aside, so writing output cannot change it.
			if (output == input && ArrayCopier.acro(outOff, blockSize, inOff, len))
			{
				input = new byte[len];
				Array.Copy(output, inOff, input, 0, len);
				inOff = 0;
			}
			resultLength = ((BlockCipher2)alwg).ProcessBlock(alwd, 0, output, outOff);
			Array.Copy(alwd, blockSize, alwd, 0, blockSize);
			alwe = blockSize;
			while (len > blockSize)
			{
				resultLength += ((BlockCipher2)alwg).ProcessBlock(alwd, 0, output, outOff + resultLength);
				Array.Copy(input, inOff, alwd, 0, blockSize);
				inOff += blockSize;
				len -= blockSize;
			}
		}
		Array.Copy(input, inOff, alwd, alwe, len);
		alwe += len;
		return resultLength;
	}

	public override int FlushBuffered(byte[] output, int outOff)
	{
		try
		{
			ArgumentChecks.bmux(alwe < blockSize, "Block size is too small to hold a single bit");
			ArgumentChecks.bmuy(output, outOff, alwe, "output buffer too short");
			// Worked case: with 16-byte blocks and 20 bytes buffered, the output is 16 bytes from
			// the second processing step followed by the first 4 bytes of the other block, 20
			// bytes in all.
			if (isEncrypting)
			{
				((BlockCipher2)alwg).ProcessBlock(alwd, 0, alwd, 0);
				for (int i = alwe; i < alwd.Length; i++)
				{
					alwd[i] = alwd[i - blockSize];
				}
				for (int j = blockSize; j < alwe; j++)
				{
					alwd[j] ^= alwd[j - blockSize];
				}
				alwg.Inner().ProcessBlock(alwd, blockSize, output, outOff);
				Array.Copy(alwd, 0, output, outOff + blockSize, alwe - blockSize);
			}
			else
			{
				alwg.Inner().ProcessBlock(alwd, 0, alwd, 0);
				for (int k = blockSize; k < alwe; k++)
				{
					int previous = alwd[k - blockSize];
					alwd[k - blockSize] = alwd[k];
					alwd[k] = (byte)(alwd[k] ^ previous);
				}
				((BlockCipher2)alwg).ProcessBlock(alwd, 0, output, outOff);
				Array.Copy(alwd, blockSize, output, outOff + blockSize, alwe - blockSize);
			}
			return alwe;
		}
		finally
		{
			ResetBuffer();
		}
	}
}
