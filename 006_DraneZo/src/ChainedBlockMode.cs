/*
 * Implements cipher block chaining over an inner block processor. Before encryption each block is
 * XORed with the previous ciphertext block, or with the IV for the first block; in decryption the
 * XOR comes after. The setup method takes the IV from CipherParameters when given, resets the
 * chain state via Close, and forwards the inner parameters to the wrapped cipher. Copy then
 * processes one block per call in the chosen direction.
 */
using System;

internal sealed class ChainedBlockMode : IStreamProcessor
{
	/// <summary>
	/// Block size is taken from the inner cipher's Position(), and all three buffers are sized to
	/// it.
	/// </summary>
	public ChainedBlockMode(IStreamProcessor cbcMode)
	{
		this.cipher = cbcMode;
		this.blockSize = cbcMode.Position();
		this.iv = new byte[this.blockSize];
		this.chainBlock = new byte[this.blockSize];
		this.nextChainBlock = new byte[this.blockSize];
	}

	public IStreamProcessor Inner()
	{
		ChainedBlockMode @this = this;
		IStreamProcessor result;
		for (;;)
		{
			result = @this.cipher;
			break;
		}
		return result;
	}

	/// <summary>
	/// The IV length must equal the block size exactly or ArgumentException is thrown. Parameters
	/// of any other type pass straight through, and the previous IV is kept.
	/// </summary>
	public void __n7e930beeb213e733879bd23c(bool isEncryption, ICipherParams parameters)
	{
		this.isEncryption = isEncryption;
		bool flag = parameters is CipherParameters;
		if (flag)
		{
			CipherParameters cipherParameters = (CipherParameters)parameters;
			byte[] array = cipherParameters.acvs();
			bool flag2 = array.Length != this.blockSize;
			if (flag2)
			{
				throw new ArgumentException(StringDecoder2.GetString(1580705991));
			}
			Array.Copy(array, 0, this.iv, 0, array.Length);
			parameters = cipherParameters.acvt();
		}
		// Close must run before the inner cipher is set up, so that chainBlock restarts from the
		// current IV.
		this.Close();
		this.cipher.__n7e930beeb213e733879bd23c(this.isEncryption, parameters);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public string ReadName()
	{
		ChainedBlockMode @this = this;
		string result;
		for (;;)
		{
			result = @this.cipher.ReadName() + StringDecoder2.GetString(1580705921);
			break;
		}
		return result;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public bool IsOpen()
	{
		return false;
	}

	public int Position()
	{
		ChainedBlockMode @this = this;
		int result;
		for (;;)
		{
			result = @this.cipher.Position();
			break;
		}
		return result;
	}

	public int Copy(byte[] inBuf, int inOff, byte[] outBuf, int outOff)
	{
		ChainedBlockMode @this = this;
		bool flag = !@this.isEncryption;
		int result;
		if (flag)
		{
			result = @this.DecryptBlock(inBuf, inOff, outBuf, outOff);
		}
		else
		{
			result = @this.EncryptBlock(inBuf, inOff, outBuf, outOff);
		}
		return result;
	}

	/// <summary>
	/// Resets chaining: chainBlock gets the IV, nextChainBlock is zeroed, and the inner cipher is
	/// reset as well.
	/// </summary>
	public void Close()
	{
		Array.Copy(this.iv, 0, this.chainBlock, 0, this.iv.Length);
		Array.Clear(this.nextChainBlock, 0, this.nextChainBlock.Length);
		this.cipher.Close();
	}

	/// <summary>
	/// chainBlock is XORed in place with the plaintext and encrypted into outBuf. The ciphertext is
	/// then copied back so it becomes the chain value for the next block.
	/// </summary>
	private int EncryptBlock(byte[] inBuf, int inOff, byte[] outBuf, int outOff)
	{
		bool flag = inOff + this.blockSize > inBuf.Length;
		if (flag)
		{
			throw new BufferOverflowException(StringDecoder2.GetString(1580707514));
		}
		for (int i = 0; i < this.blockSize; i++)
		{
			this.chainBlock[i] ^= inBuf[inOff + i];
		}
		int result = this.cipher.Copy(this.chainBlock, 0, outBuf, outOff);
		Array.Copy(outBuf, outOff, this.chainBlock, 0, this.chainBlock.Length);
		return result;
	}

	/// <summary>
	/// The ciphertext block is saved before decrypting, so it survives even if outBuf overwrites
	/// inBuf. After outBuf is XORed with the previous chain value, the two buffers are swapped, so
	/// the saved ciphertext becomes the next chain value without allocation.
	/// </summary>
	private int DecryptBlock(byte[] inBuf, int inOff, byte[] outBuf, int outOff)
	{
		bool flag = inOff + this.blockSize > inBuf.Length;
		if (flag)
		{
			throw new BufferOverflowException(StringDecoder2.GetString(1580707514));
		}
		Array.Copy(inBuf, inOff, this.nextChainBlock, 0, this.blockSize);
		int result = this.cipher.Copy(inBuf, inOff, outBuf, outOff);
		for (int i = 0; i < this.blockSize; i++)
		{
			outBuf[outOff + i] ^= this.chainBlock[i];
		}
		byte[] array = this.chainBlock;
		this.chainBlock = this.nextChainBlock;
		this.nextChainBlock = array;
		return result;
	}

	private byte[] iv;

	private byte[] chainBlock;

	private byte[] nextChainBlock;

	private int blockSize;

	private IStreamProcessor cipher;

	private bool isEncryption;
}
