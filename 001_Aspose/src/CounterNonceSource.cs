/*
 * Returns successive counter values as byte blocks through ByteConverter2.bujj. The lock gives
 * concurrent calls separate increments, and the two sizes are only validated and reported.
 */
using System;

internal sealed class CounterNonceSource : NonceGenerator
{
	private readonly int blockCount;

	private readonly int blockSize;

	private uint counter;

	public CounterNonceSource(int cekSize, int nonceSize)
	{
		if (cekSize <= 0)
		{
			throw new ArgumentException(StringTable.xjd(-301830887), StringTable.xjd(-301651611));
		}
		if (nonceSize <= 0)
		{
			throw new ArgumentException(StringTable.xjd(-301830887), StringTable.xjd(-301651630));
		}
		blockCount = cekSize;
		blockSize = nonceSize;
	}

	public byte[] NextCounterBlock()
	{
		lock (this)
		{
			// Pre-increment, so the first block encodes 1.
			return ByteConverter2.bujj(++counter);
		}
	}

	public int BlockCount()
	{
		return blockCount;
	}

	public int BlockSize()
	{
		return blockSize;
	}
}
