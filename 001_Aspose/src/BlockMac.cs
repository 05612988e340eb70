/*
 * Computes a keyed, customizable digest by cutting input into fixed-size blocks, hashing each
 * block separately with blockDigest and absorbing every block result into mainDigest. Flush seeds
 * mainDigest with the encoded block size. ProcessByte and ProcessBytes then fill the buffer or
 * bypass it. DoFinal, ReadBlock and WriteBlock first append the trailing partial block, the block
 * count and the output length, then read. DoFinal and ReadBlock reset the state afterwards, while
 * WriteBlock keeps it so output can be read in pieces.
 */
using System;

internal sealed class BlockMac : IBlockStream, IByteStream
{
	private readonly SeededStream mainDigest;

	private readonly SeededStream blockDigest;

	private readonly int bitLength;

	private readonly int outputLength;

	private readonly int blockSize;

	private readonly byte[] buffer;

	private readonly byte[] blockOutput;

	private bool firstOutput;

	private int blockCount;

	private int bufferOffset;

	/// <summary>
	/// Fixed function-name input used to seed mainDigest, and also the prefix of AlgorithmName.
	/// </summary>
	private static readonly byte[] functionName = TextCodec2.GetBytes(" KGRA");

	public BlockMac(int bitLength, byte[] customization, int blockSize)
		: this(bitLength, customization, blockSize, bitLength * 2)
	{
	}

	public BlockMac(int bitLength, byte[] customization, int blockSize, int outputSize)
	{
		if (blockSize <= 0)
		{
			throw new ArgumentException("cannot be 0 or negative", "filterFunctionSize");
		}
		this.mainDigest = new SeededStream(bitLength, functionName, customization);
		this.blockDigest = new SeededStream(bitLength, new byte[0], new byte[0]);
		this.bitLength = bitLength;
		this.blockSize = blockSize;
		// Bits are rounded up to whole bytes: an outputSize of 256 gives 32, and 257 gives 33.
		this.outputLength = (outputSize + 7) / 8;
		this.buffer = new byte[blockSize];
		// Each block result is twice bitLength in bits, so a bitLength of 128 gives 32 bytes.
		this.blockOutput = new byte[bitLength * 2 / 8];
		// Flush must run last so that mainDigest starts with the encoded block size and the
		// counters start at zero.
		this.Flush();
	}

	public BlockMac(BlockMac source)
	{
		this.mainDigest = new SeededStream(source.mainDigest);
		this.blockDigest = new SeededStream(source.blockDigest);
		this.bitLength = source.bitLength;
		this.blockSize = source.blockSize;
		this.outputLength = source.outputLength;
		this.buffer = ArrayCopier.Clone(source.buffer);
		this.blockOutput = ArrayCopier.Clone(source.blockOutput);
		this.firstOutput = source.firstOutput;
		this.blockCount = source.blockCount;
		this.bufferOffset = source.bufferOffset;
	}

	/// <summary>
	/// Keeps the inner digest's name from index 6 onward behind the fixed prefix; a name shorter
	/// than six characters makes Substring throw.
	/// </summary>
	public string AlgorithmName() => " KGRA" + this.mainDigest.ReadText().Substring(6);

	public int Length() => this.mainDigest.Length();

	public int Position() => this.outputLength;

	public void ProcessByte(byte value)
	{
		this.buffer[this.bufferOffset++] = value;
		if (this.bufferOffset == this.buffer.Length)
		{
			this.FlushBuffer();
		}
	}

	/// <summary>
	/// Example with blockSize 8, bufferOffset 5 and length 20: three bytes complete the buffer,
	/// which is compressed; two full blocks are compressed straight from input; the last byte is
	/// buffered. A negative length counts as zero.
	/// </summary>
	public void ProcessBytes(byte[] input, int offset, int length)
	{
		int num = Math.Max(0, length);
		int i = 0;
		if (bufferOffset != 0)
		{
			while (i < num && this.bufferOffset != this.buffer.Length)
			{
				this.buffer[this.bufferOffset++] = input[offset + i++];
			}
			if (this.bufferOffset == this.buffer.Length)
			{
				this.FlushBuffer();
			}
		}
		if (i >= num)
		{
			return;
		}
		for (; num - i >= this.blockSize; i += this.blockSize)
		{
			this.CompressBlock(input, offset + i, this.blockSize);
		}
		while (i < num)
		{
			ProcessByte(input[offset + i++]);
		}
	}

	private void FlushBuffer()
	{
		this.CompressBlock(buffer, 0, bufferOffset);
		bufferOffset = 0;
	}

	/// <summary>
	/// Each chunk becomes one fixed-length blockOutput fed into mainDigest, even when it is a tail
	/// shorter than blockSize; blockCount counts chunks for WrapUp.
	/// </summary>
	private void CompressBlock(byte[] input, int offset, int length)
	{
		blockDigest.WriteBytes(input, offset, length);
		blockDigest.ReadBlock(blockOutput, 0, blockOutput.Length);
		mainDigest.WriteBytes(blockOutput, 0, blockOutput.Length);
		++this.blockCount;
	}

	/// <summary>
	/// Appends the trailing partial block, then the encoded block count and the output length in
	/// bits; clearing firstOutput stops a second append on later output calls.
	/// </summary>
	private void WrapUp(int outputSize)
	{
		if (bufferOffset != 0)
		{
			FlushBuffer();
		}
		byte[] value = LengthEncoder.EncodeLengthReversed(blockCount);
		byte[] value2 = LengthEncoder.EncodeLengthReversed(outputSize * 8);
		mainDigest.WriteBytes(value, 0, value.Length);
		mainDigest.WriteBytes(value2, 0, value2.Length);
		this.firstOutput = false;
	}

	public int DoFinal(byte[] output, int offset)
	{
		if (firstOutput)
		{
			this.WrapUp(outputLength);
		}
		int result = mainDigest.ReadBytes(output, offset);
		// Resets so the same instance can take a new message.
		Flush();
		return result;
	}

	public int ReadBlock(byte[] output, int offset, int length)
	{
		if (firstOutput)
		{
			this.WrapUp(outputLength);
		}
		int result = mainDigest.ReadBlock(output, offset, length);
		Flush();
		return result;
	}

	public int WriteBlock(byte[] output, int offset, int length)
	{
		if (firstOutput)
		{
			// Passes 0 as the output size and skips Flush, so repeated calls continue the same
			// output stream.
			this.WrapUp(0);
		}
		return mainDigest.WriteBlock(output, offset, length);
	}

	public void Flush()
	{
		mainDigest.Flush();
		ArrayCopier.Clear(buffer);
		byte[] value = LengthEncoder.EncodeLength(blockSize);
		mainDigest.WriteBytes(value, 0, value.Length);
		this.blockCount = 0;
		this.bufferOffset = 0;
		this.firstOutput = true;
	}

	string IByteStream.ReadText()
	{
		return this.AlgorithmName();
	}

	void IByteStream.WriteByte(byte value)
	{
		this.ProcessByte(value);
	}

	int IByteStream.ReadBytes(byte[] output, int offset)
	{
		return this.DoFinal(output, offset);
	}

	void IByteStream.WriteBytes(byte[] input, int offset, int length)
	{
		this.ProcessBytes(input, offset, length);
	}
}
