/*
 * Turns an 8-byte block cipher into a keystream generator: each block encrypts a pair of running
 * 32-bit counters and XORs the result into the input. The counters are seeded lazily on the first
 * block after Init or Flush, by encrypting the register loaded from the IV. Init must therefore
 * run first, and Flush restarts the stream from the IV. Because output is input XOR keystream, the
 * same calls both encrypt and decrypt.
 */
using System;

internal sealed class CipherFeedbackMode : ICipherState, BlockCipher2
{
	private byte[] iv;

	private byte[] register;

	private byte[] keyStream;

	private readonly int blockSize;

	private readonly BlockCipher2 cipher;

	private int pendingInit = 1;

	private int counter0;

	private int counter1;

	public CipherFeedbackMode(BlockCipher2 cipher)
	{
		this.cipher = cipher;
		blockSize = cipher.Count();
		if (blockSize != 8)
		{
			throw new ArgumentException(StringTable.GetString(-301808549));
		}
		iv = new byte[cipher.Count()];
		register = new byte[cipher.Count()];
		keyStream = new byte[cipher.Count()];
	}

	public BlockCipher2 Inner()
	{
		return cipher;
	}

	public void Init(bool forEncryption, CipherParameters parameters)
	{
		pendingInit = 1;
		counter0 = 0;
		counter1 = 0;
		if (parameters is CipherKeyParameters)
		{
			CipherKeyParameters keyParameters = (CipherKeyParameters)parameters;
			byte[] array = keyParameters.GetIV();
			// A short IV is right-aligned and zero-padded on the left, e.g. a 5-byte IV fills
			// positions 3 to 7 and zeroes 0 to 2. A longer IV contributes only its first 8 bytes.
			if (array.Length < iv.Length)
			{
				Array.Copy(array, 0, iv, iv.Length - array.Length, array.Length);
				for (int i = 0; i < iv.Length - array.Length; i++)
				{
					iv[i] = 0;
				}
			}
			else
			{
				Array.Copy(array, 0, iv, 0, iv.Length);
			}
			parameters = keyParameters.GetParameters();
		}
		Flush();
		if (parameters != null)
		{
			// The inner cipher is always set for encryption, whatever forEncryption says, since it
			// only produces keystream. Null parameters keep the previous key and change only the
			// IV.
			cipher.Init(true, parameters);
		}
	}

	public string AlgorithmName()
	{
		return cipher.AlgorithmName() + StringTable.GetString(-301808206);
	}

	public bool IsOpen()
	{
		return true;
	}

	public int Count()
	{
		return blockSize;
	}

	public int ProcessBlock(byte[] input, int inOff, byte[] output, int outOff)
	{
		ArgumentChecks.CheckInputLength(input, inOff, blockSize, StringTable.GetString(-301825750));
		ArgumentChecks.CheckOutputLength(output, outOff, blockSize, StringTable.GetString(-301823028));
		if (pendingInit == 1)
		{
			pendingInit = 0;
			cipher.ProcessBlock(register, 0, keyStream, 0);
			counter0 = (int)ByteConverter2.ReadUInt32(keyStream, 0);
			counter1 = (int)ByteConverter2.ReadUInt32(keyStream, 4);
		}
		counter0 += 16843009;
		counter1 += 16843012;
		// Folds an unsigned carry back in: an old value of -4 (0xFFFFFFFC) plus 16843012 gives
		// 16843008, which falls in the range and becomes 16843009.
		if (counter1 < 16843012 && counter1 > 0)
		{
			counter1++;
		}
		ByteConverter2.WriteUInt32((uint)counter0, register, 0);
		ByteConverter2.WriteUInt32((uint)counter1, register, 4);
		cipher.ProcessBlock(register, 0, keyStream, 0);
		for (int j = 0; j < blockSize; j++)
		{
			output[outOff + j] = (byte)(keyStream[j] ^ input[inOff + j]);
		}
		Array.Copy(register, blockSize, register, 0, register.Length - blockSize);
		Array.Copy(keyStream, 0, register, register.Length - blockSize, blockSize);
		return blockSize;
	}

	public void Flush()
	{
		// Reloads the register from the IV and marks the counters to be reseeded on the next block.
		Array.Copy(iv, 0, register, 0, iv.Length);
		pendingInit = 1;
		counter0 = 0;
		counter1 = 0;
	}
}
