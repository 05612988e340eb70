/*
 * Wraps a keyed block processor that must be in decrypt mode and strips a header from each
 * decrypted block, copying out only the bytes after it. The constructor allocates one scratch
 * buffer the size of the processor's output, and every call reuses it.
 */
using System;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;

internal sealed class BlockDecryptor : IBlockProcessor, IDisposable
{
	private KeyedBlockProcessor inner;

	private byte[] buffer;

	private readonly int blockSize;

	private readonly int payloadLimit;

	public BlockDecryptor(KeyedBlockProcessor processor)
	{
		if (processor == null)
		{
			throw new ArgumentNullException();
		}
		if (processor.IsForEncryption())
		{
			throw new NotSupportedException();
		}
		inner = processor;
		buffer = new byte[processor.PayloadLimit()];
		blockSize = ComputeBlockSize();
		payloadLimit = ComputePayloadLimit();
	}

	private int ComputeBlockSize()
	{
		return inner.BlockSize();
	}

	private int ComputePayloadLimit()
	{
		// Ten bytes are held back for the minimum header that DecodeBlock demands before the data.
		return inner.PayloadLimit() - 10;
	}

	[SpecialName]
	public int BlockSize()
	{
		return blockSize;
	}

	[SpecialName]
	public int PayloadLimit()
	{
		return payloadLimit;
	}

	public int ProcessBlock(byte[] input, int inputOffset, int length, byte[] output, int outputOffset, RandomNumberGenerator random)
	{
		return DecodeBlock(input, inputOffset, length, output, outputOffset, random);
	}

	private int DecodeBlock(byte[] input, int inputOffset, int length, byte[] output, int outputOffset, RandomNumberGenerator random)
	{
		int blockLength = inner.PayloadLimit();
		byte[] block = buffer;
		inner.ProcessBlock(input, inputOffset, length, block, 0, random);
		byte type = block[0];
		bool badType = type != 2;
		// The block must start with byte 2, and the first zero after index 0 ends the header;
		// start is the index just past that zero. For example, a zero at index 12 gives start 13,
		// and with a 64-byte block 51 bytes are copied out. With no zero, FindSeparator returns
		// -1, start becomes 0, and the check below fails.
		int start = FindSeparator(type, block, 0, blockLength);
		start++;
		// The non-short-circuit | evaluates both tests, and a zero at index 8 or earlier (start <
		// 10) is rejected like a wrong first byte.
		if (badType | start < 10)
		{
			throw new InvalidOperationException(StringDecoder.GetString(1905221728));
		}
		// The payload length is measured against the full output block size, not against the count
		// returned by inner.ProcessBlock.
		int count = blockLength - start;
		Buffer.BlockCopy(block, start, output, outputOffset, count);
		return count;
	}

	private static int FindSeparator(byte type, byte[] block, int offset, int length)
	{
		int index = offset + 1;
		while (index != offset + length)
		{
			if (block[index] == 0)
			{
				return index;
			}
			index++;
		}
		return -1;
	}

	/// <summary>
	/// Releases the inner processor once; later calls find it null and do nothing.
	/// </summary>
	public void Dispose()
	{
		if (inner != null)
		{
			inner.Dispose();
			inner = null;
		}
	}
}
