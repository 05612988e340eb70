/*
 * Computes a MAC over a byte stream with a block cipher. Input is gathered into a one-block
 * buffer, and each full block is run in place through the wrapped cipher state. DoFinal pads the
 * last block, encrypts it and copies the first macSize bytes out. Attach flushes and initialises
 * the cipher before data is fed. Flush, which also runs at the end of DoFinal, clears the buffer
 * and the cipher state so the instance can be reused.
 */
using System;

internal sealed class BlockCipherStream : AlgorithmSpec
{
	private byte[] buffer;

	private int bufferOffset;

	private ICipherState cipher;

	private ITextSink padding;

	private int macSize;

	/// <summary>
	/// The default MAC length is half the block: a 16-byte block gives 16*8/2 = 64 bits, stored as
	/// 8 bytes.
	/// </summary>
	public BlockCipherStream(BlockCipher2 engine)
		: this(engine, engine.Count() * 8 / 2, null)
	{
	}

	public BlockCipherStream(BlockCipher2 engine, ITextSink padding)
		: this(engine, engine.Count() * 8 / 2, padding)
	{
	}

	public BlockCipherStream(BlockCipher2 engine, int macSizeInBits)
		: this(engine, macSizeInBits, null)
	{
	}

	public BlockCipherStream(BlockCipher2 engine, int macSizeInBits, ITextSink padding)
	{
		// Only whole-byte sizes are accepted, because macSize is kept in bytes.
		if (macSizeInBits % 8 != 0)
		{
			throw new ArgumentException(StringTable.Get(-301805827));
		}
		cipher = new BlockCipher5(engine);
		this.padding = padding;
		macSize = macSizeInBits / 8;
		buffer = new byte[engine.Count()];
		bufferOffset = 0;
	}

	public string AlgorithmName()
	{
		return ((BlockCipher2)cipher).AlgorithmName();
	}

	public void Attach(CipherParameters parameters)
	{
		Flush();
		((BlockCipher2)cipher).Init(true, parameters);
	}

	public int Length()
	{
		return macSize;
	}

	public void ProcessByte(byte input)
	{
		// A full buffer is processed only when one more byte arrives, so the last full block
		// always stays buffered for DoFinal.
		if (bufferOffset == buffer.Length)
		{
			((BlockCipher2)cipher).ProcessBlock(buffer, 0, buffer, 0);
			bufferOffset = 0;
		}
		buffer[bufferOffset++] = input;
	}

	public void ProcessBytes(byte[] input, int offset, int length)
	{
		if (length < 0)
		{
			throw new ArgumentException(StringTable.Get(-301825212));
		}
		int blockSize = cipher.Count();
		int gap = blockSize - bufferOffset;
		// The strict comparison leaves an exactly full buffer unprocessed, for the same reason as
		// in ProcessByte.
		if (length > gap)
		{
			Array.Copy(input, offset, buffer, bufferOffset, gap);
			((BlockCipher2)cipher).ProcessBlock(buffer, 0, buffer, 0);
			bufferOffset = 0;
			length -= gap;
			// The loop stops while more than one block remains, so the final block, full or
			// partial, is copied into the buffer below.
			for (offset += gap; length > blockSize; offset += blockSize)
			{
				((BlockCipher2)cipher).ProcessBlock(input, offset, buffer, 0);
				length -= blockSize;
			}
		}
		Array.Copy(input, offset, buffer, bufferOffset, length);
		bufferOffset += length;
	}

	public int DoFinal(byte[] output, int offset)
	{
		int blockSize = cipher.Count();
		if (padding == null)
		{
			while (bufferOffset < blockSize)
			{
				buffer[bufferOffset++] = 0;
			}
		}
		else
		{
			// With padding, a full buffer is processed first so that padding.Decode works on an
			// empty block.
			if (bufferOffset == blockSize)
			{
				((BlockCipher2)cipher).ProcessBlock(buffer, 0, buffer, 0);
				bufferOffset = 0;
			}
			padding.Decode(buffer, bufferOffset);
		}
		((BlockCipher2)cipher).ProcessBlock(buffer, 0, buffer, 0);
		// Only the first macSize bytes of the final cipher output are returned, so output needs
		// that much room from offset.
		Array.Copy(buffer, 0, output, offset, macSize);
		Flush();
		return macSize;
	}

	public void Flush()
	{
		Array.Clear(buffer, 0, buffer.Length);
		bufferOffset = 0;
		cipher.Flush();
	}
}
