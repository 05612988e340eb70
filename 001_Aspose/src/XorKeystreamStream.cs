/*
 * Turns a block cipher into a byte-wise XOR stream. Each keystream block is the cipher's output
 * for a counter that is incremented before every block. Init loads the IV and keys the inner
 * cipher, then Flush sets the starting counter by enciphering the initial counter. ProcessByte,
 * ProcessBytes and ProcessBlock all go through XorNextByte, which keeps position and keystream
 * between calls.
 */
using System;

internal sealed class XorKeystreamStream : CipherBase3, ICipherState, BlockCipher2
{
	private byte[] initialCounter;

	private byte[] counter;

	private byte[] keystream;

	private bool initialised;

	private int position;

	private readonly int blockSize;

	private readonly BlockCipher2 cipher;

	public XorKeystreamStream(BlockCipher2 cipher)
	{
		this.cipher = cipher;
		initialCounter = new byte[cipher.Count()];
		blockSize = cipher.Count();
		counter = new byte[cipher.Count()];
		keystream = new byte[cipher.Count()];
	}

	public BlockCipher2 Inner()
	{
		return cipher;
	}

	public void Init(bool forEncryption, CipherParameters parameters)
	{
		initialised = true;
		if (parameters is CipherKeyParameters)
		{
			CipherKeyParameters keyParameters = (CipherKeyParameters)parameters;
			byte[] iv = keyParameters.ttr();
			// The IV is right-aligned in the block and the bytes in front of it are zero. For
			// example, a 12-byte IV in a 16-byte block starts at offset 4. An IV longer than the
			// block makes the offset negative, and Array.Copy throws.
			int offset = initialCounter.Length - iv.Length;
			Array.Clear(initialCounter, 0, initialCounter.Length);
			Array.Copy(iv, 0, initialCounter, offset, iv.Length);
			parameters = keyParameters.ttt();
		}
		else
		{
			throw new ArgumentException(StringTable.xjd(-301803401));
		}
		if (parameters != null)
		{
			// The inner cipher is always initialised for encryption, because the same keystream
			// XOR both encrypts and decrypts. With no key, the inner cipher keeps its earlier
			// setup.
			cipher.Init(true, parameters);
		}
		Flush();
	}

	public string AlgorithmName()
	{
		return cipher.AlgorithmName() + StringTable.xjd(-301803440);
	}

	public bool IsOpen()
	{
		return true;
	}

	public int Count()
	{
		return cipher.Count();
	}

	public byte ProcessByte(byte input)
	{
		return XorNextByte(input);
	}

	public void ProcessBytes(byte[] input, int inputOffset, int length, byte[] output, int outputOffset)
	{
		ArgumentChecks.bmux(input, inputOffset, length, StringTable.xjd(-301825750));
		ArgumentChecks.bmuy(output, outputOffset, length, StringTable.xjd(-301823028));
		int inIndex = inputOffset;
		int inEnd = inputOffset + length;
		int outIndex = outputOffset;
		while (inIndex < inEnd)
		{
			output[outIndex++] = XorNextByte(input[inIndex++]);
		}
	}

	protected byte XorNextByte(byte input)
	{
		// A new keystream block is made only when position is 0, which happens on the first byte
		// and after each full block has been used.
		if (position == 0)
		{
			IncrementCounter(0);
			CheckCounter();
			cipher.ProcessBlock(counter, 0, keystream, 0);
			return (byte)(keystream[position++] ^ input);
		}
		byte result = (byte)(keystream[position++] ^ input);
		if (position == counter.Length)
		{
			position = 0;
		}
		return result;
	}

	public int ProcessBlock(byte[] input, int inputOffset, byte[] output, int outputOffset)
	{
		int length = Count();
		ArgumentChecks.bmux(input, inputOffset, length, StringTable.xjd(-301825750));
		ArgumentChecks.bmuy(output, outputOffset, length, StringTable.xjd(-301823028));
		ProcessBytes(input, inputOffset, length, output, outputOffset);
		return length;
	}

	public void Flush()
	{
		if (initialised)
		{
			cipher.ProcessBlock(initialCounter, 0, counter, 0);
		}
		position = 0;
	}

	private void IncrementCounter(int start)
	{
		int index = start;
		// The counter is little-endian: byte 0 rises first, and a carry moves on only when a byte
		// wraps to zero. For example, FF 01 becomes 00 02.
		while (index < counter.Length)
		{
			byte value = (byte)(counter[index++] + 1);
			counter[index - 1] = value;
			if (value != 0)
			{
				break;
			}
		}
	}

	private void CheckCounter()
	{
	}
}
